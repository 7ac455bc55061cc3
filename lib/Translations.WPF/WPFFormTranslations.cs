using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace Translations.WPF
{
    /// <summary>
    /// Translates the fixed texts of WPF views: the texts written in XAML are the keys. The key of
    /// each text is kept on its element, so translating again after a language change starts from
    /// the key, not from the previous translation. Bound texts are left to their bindings.
    /// </summary>
    public static class WPFFormTranslations
    {
        /// <summary>
        /// Per element: for each translated property, its key and the text last set from it.
        /// </summary>
        private static readonly DependencyProperty TranslatedTextsProperty =
            DependencyProperty.RegisterAttached("TranslatedTexts", typeof(Dictionary<DependencyProperty, TranslatedText>), typeof(WPFFormTranslations), new PropertyMetadata(null));

        private class TranslatedText
        {
            public string Key;
            public string Text;
        }

        /// <summary>
        /// Translates the element and everything below it in the logical tree (panels, borders,
        /// content, headers, items); the column headers of grids found on the way as well.
        /// </summary>
        public static void Translate(this DependencyObject element)
        {
            if (element == null)
            {
                return;
            }

            TranslateControl(element);

            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                if (child is DependencyObject childElement)
                {
                    Translate(childElement);
                }
            }
        }

        /// <summary>
        /// Translates the texts of this one element: a grid's column headers; the content, header,
        /// text and tooltip of other controls when they are plain text.
        /// </summary>
        public static void TranslateControl(this DependencyObject control)
        {
            switch (control)
            {
                case RadGridView grid:
                    foreach (GridViewColumn column in grid.Columns)
                    {
                        TranslateProperty(column, GridViewColumn.HeaderProperty);
                    }
                    break;
                case HeaderedContentControl headered:
                    TranslateProperty(headered, HeaderedContentControl.HeaderProperty);
                    TranslateProperty(headered, ContentControl.ContentProperty);
                    break;
                case HeaderedItemsControl headeredItems:
                    TranslateProperty(headeredItems, HeaderedItemsControl.HeaderProperty);
                    break;
                case ContentControl content:
                    TranslateProperty(content, ContentControl.ContentProperty);
                    break;
                case TextBlock textBlock:
                    // Text made of several runs, or of a bound run, is not a fixed text.
                    if (textBlock.Inlines.Count > 1
                        || (textBlock.Inlines.FirstInline is Run run && BindingOperations.IsDataBound(run, Run.TextProperty)))
                    {
                        break;
                    }
                    TranslateProperty(textBlock, TextBlock.TextProperty);
                    break;
            }

            if (control is FrameworkElement element)
            {
                TranslateProperty(element, FrameworkElement.ToolTipProperty);
            }
        }

        private static void TranslateProperty(DependencyObject owner, DependencyProperty property)
        {
            if (BindingOperations.IsDataBound(owner, property))
            {
                return;
            }

            string current = owner.GetValue(property) as string;
            if (current == null)
            {
                return;
            }

            var translatedTexts = (Dictionary<DependencyProperty, TranslatedText>)owner.GetValue(TranslatedTextsProperty);
            if (translatedTexts == null)
            {
                translatedTexts = new Dictionary<DependencyProperty, TranslatedText>();
                owner.SetValue(TranslatedTextsProperty, translatedTexts);
            }

            // A text that differs from the one set last time was put there by the view itself,
            // so it is the new key.
            if (!translatedTexts.TryGetValue(property, out TranslatedText translated) || translated.Text != current)
            {
                translated = new TranslatedText { Key = current };
                translatedTexts[property] = translated;
            }

            translated.Text = Translation.GetTranslation(translated.Key);
            owner.SetValue(property, translated.Text);
        }
    }
}
