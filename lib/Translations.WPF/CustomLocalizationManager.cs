using Telerik.Windows.Controls;

namespace Translations.WPF
{
    /// <summary>
    /// Gives Telerik's controls their texts from the translation table: a Telerik text key (for
    /// example "GridViewSearchPanelTopText") that has a text in the current language gets that
    /// text; any other key keeps Telerik's own text.
    /// </summary>
    public class CustomLocalizationManager : LocalizationManager
    {
        public override string GetStringOverride(string key)
        {
            string text = Translation.GetTranslation(key);
            if (text != key)
            {
                return text;
            }

            return base.GetStringOverride(key);
        }
    }
}
