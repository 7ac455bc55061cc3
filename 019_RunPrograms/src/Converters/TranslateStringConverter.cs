using Translations;

namespace RunPrograms.Converters
{
    /// <summary>
    /// Gives the view its texts in the current language through the view model's Translator
    /// property, e.g. {Binding Translator[Job type]}; a text without a translation shows as it is.
    /// </summary>
    public class TranslateStringConverter
    {
        public string this[string text] => Translation.GetTranslation(text);
    }
}
