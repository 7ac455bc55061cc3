// Stand-in for Telerik's WPF controls: keeps an Html string and a rich text box's content in
// step. Only the text and its paragraphs carry over: tags are dropped on the way in, and the way
// out writes one <p> per paragraph.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class HtmlDataProvider : FrameworkElement
    {
        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.Register("Html", typeof(string), typeof(HtmlDataProvider),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((HtmlDataProvider)d).OnHtmlChanged()));

        public static readonly DependencyProperty RichTextBoxProperty =
            DependencyProperty.Register("RichTextBox", typeof(RadRichTextBox), typeof(HtmlDataProvider),
                new PropertyMetadata(null, (d, e) => ((HtmlDataProvider)d).OnRichTextBoxChanged((RadRichTextBox)e.OldValue, (RadRichTextBox)e.NewValue)));

        private bool updating;

        public string Html
        {
            get { return (string)GetValue(HtmlProperty); }
            set { SetValue(HtmlProperty, value); }
        }

        public RadRichTextBox RichTextBox
        {
            get { return (RadRichTextBox)GetValue(RichTextBoxProperty); }
            set { SetValue(RichTextBoxProperty, value); }
        }

        private void OnRichTextBoxChanged(RadRichTextBox oldBox, RadRichTextBox newBox)
        {
            if (oldBox != null)
            {
                oldBox.TextChanged -= OnTextChanged;
            }

            if (newBox != null)
            {
                newBox.TextChanged += OnTextChanged;
                OnHtmlChanged();
            }
        }

        private void OnHtmlChanged()
        {
            var box = RichTextBox;
            if (box == null || updating)
            {
                return;
            }

            updating = true;
            try
            {
                var document = new FlowDocument();
                foreach (string paragraph in ToParagraphs(Html ?? string.Empty))
                {
                    document.Blocks.Add(new Paragraph(new Run(paragraph)));
                }

                box.Document.FlowDocumentReplace(document);
            }
            finally
            {
                updating = false;
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (updating)
            {
                return;
            }

            updating = true;
            try
            {
                var text = new StringBuilder();
                foreach (var paragraph in RichTextBox.Document.Paragraphs())
                {
                    // Html gets bare p elements only, with no html, head or body and no styles.
                    // Telerik's HtmlFormatProvider writes a whole document with its formatting.
                    text.Append("<p>").Append(WebUtility.HtmlEncode(paragraph)).Append("</p>");
                }

                Html = text.ToString();
            }
            finally
            {
                updating = false;
            }
        }

        private static string[] ToParagraphs(string html)
        {
            // Table cells end no paragraph, so a row's cells join with nothing between them.
            // Telerik's import keeps tables, lists and images.
            string text = Regex.Replace(html, @"<\s*(br|/p|/div|/li|/h\d)\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            text = WebUtility.HtmlDecode(text);
            return text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
        }
    }
}
