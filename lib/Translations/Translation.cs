using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;

namespace Translations
{
    /// <summary>
    /// The program's texts in the user's language. Keys are the English texts written in the code
    /// and designers; the texts of each language are filled by ITranslationHandler.LoadTranslations.
    /// </summary>
    public static class Translation
    {
        /// <summary>
        /// Texts per language code, each replaced whole when that language is loaded again, so a
        /// reader on another thread sees either the old or the new set.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IDictionary<string, string>> texts =
            new ConcurrentDictionary<string, IDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        private static string currentLanguage = "da";

        /// <summary>
        /// Raised with the new language code whenever CurrentLanguage changes.
        /// </summary>
        public static event Action<string> LanguageChangedEvent;

        /// <summary>
        /// The language code lookups use ("da" until the user's stored choice is set).
        /// </summary>
        public static string CurrentLanguage
        {
            get { return currentLanguage; }
            set
            {
                if (string.Equals(currentLanguage, value, StringComparison.Ordinal))
                {
                    return;
                }

                currentLanguage = value;
                LanguageChangedEvent?.Invoke(value);
            }
        }

        /// <summary>
        /// The culture of the current language; the invariant culture when the code names none.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get
            {
                try
                {
                    return CultureInfo.GetCultureInfo(currentLanguage ?? "");
                }
                catch (CultureNotFoundException)
                {
                    return CultureInfo.InvariantCulture;
                }
            }
        }

        /// <summary>
        /// The current language's text for the key. A key with no (or an empty) text comes back
        /// unchanged, so the English key is shown; a null key gives null.
        /// </summary>
        public static string GetTranslation(string key)
        {
            if (key == null)
            {
                return null;
            }

            string language = currentLanguage;
            if (language != null
                && texts.TryGetValue(language, out IDictionary<string, string> languageTexts)
                && languageTexts.TryGetValue(key, out string text)
                && !string.IsNullOrEmpty(text))
            {
                return text;
            }

            return key;
        }

        /// <summary>
        /// For captions typed as object (headers, content): a string is translated, anything else
        /// (null, a control) is returned as it is.
        /// </summary>
        public static object GetTranslation(object key)
        {
            if (key is string text)
            {
                return GetTranslation(text);
            }

            return key;
        }

        /// <summary>
        /// Replaces the texts of one language.
        /// </summary>
        internal static void SetTexts(string language, IDictionary<string, string> languageTexts)
        {
            texts[language] = languageTexts;
        }
    }
}
