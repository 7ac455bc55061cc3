using System.Globalization;

namespace jalvoTra
{
    public static partial class Helper
    {
        /// <summary>
        /// The company's setting that allows statistics on incoming numbers; false when the company
        /// or the value is missing.
        /// </summary>
        public static bool ShowIncomingNumbersInStatistics(int companyId)
        {
            return GetBool(GetCompany(companyId), "ShowIncomingNumbersInStatistics");
        }

        /// <summary>
        /// The culture of the language the user works in; the machine's culture when no language is chosen.
        /// </summary>
        public static CultureInfo GetCultureInfo()
        {
            return string.IsNullOrEmpty(Translations.Translation.CurrentLanguage)
                ? CultureInfo.CurrentCulture
                : Translations.Translation.CurrentCulture;
        }
    }
}
