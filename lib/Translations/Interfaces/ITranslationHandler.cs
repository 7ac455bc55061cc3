using System.Threading.Tasks;

namespace Translations.Interfaces
{
    public interface ITranslationHandler
    {
        /// <summary>
        /// Fetches the texts of the language and makes it the current language. If they cannot be
        /// fetched, the current language and its texts stay as they were.
        /// </summary>
        Task LoadTranslations(string language);
    }
}
