using System;
using System.Windows.Markup;

namespace Translations
{
    /// <summary>
    /// XAML markup extension: {Translations:TranslationExtension Select all} gives the current
    /// language's text for "Select all" when the view is loaded.
    /// </summary>
    [MarkupExtensionReturnType(typeof(string))]
    public class TranslationExtension : MarkupExtension
    {
        public TranslationExtension()
        {
        }

        public TranslationExtension(string key)
        {
            Key = key;
        }

        [ConstructorArgument("key")]
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Translation.GetTranslation(Key);
        }
    }
}
