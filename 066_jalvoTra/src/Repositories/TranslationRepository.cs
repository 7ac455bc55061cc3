/*
 * Looks up translated text for a key by passing it to Translations.Translation.GetTranslation.
 */
using jalvoTra.Repositories.Interfaces;

namespace jalvoTra.Repositories
{
    public class TranslationRepository : ITranslationRepository
    {
        public string GetValue(string key)
        {
            return Translations.Translation.GetTranslation(key);
        }
    }
}
