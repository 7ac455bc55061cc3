namespace Translations
{
    public static class TranslationStringExtensions
    {
        /// <summary>
        /// "Some text".GetTranslation() is Translation.GetTranslation("Some text").
        /// </summary>
        public static string GetTranslation(this string key)
        {
            return Translation.GetTranslation(key);
        }
    }
}
