using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace elbeLix
{
    /// <summary>
    /// An HTML text field. HtmlValue is the field's HTML: what was set, as long as the text was
    /// not edited; after an edit, the typed text as HTML paragraphs. The text shown is the HTML's
    /// text without its markup.
    /// </summary>
    public class DevHtmlEditor : UserControl
    {
        private readonly RichTextBox richTextBox = new RichTextBox();
        private string html = string.Empty;
        private bool settingValue;

        public DevHtmlEditor()
        {
            richTextBox.Dock = DockStyle.Fill;
            richTextBox.TextChanged += RichTextBox_TextChanged;
            Controls.Add(richTextBox);
        }

        /// <summary>The formatting toolbar is not part of this field.</summary>
        public bool BarManagerVisible { get; set; }

        public Font RichControlDefaultFont
        {
            get => richTextBox.Font;
            set { if (value != null) richTextBox.Font = value; }
        }

        public bool ReadOnly
        {
            get => richTextBox.ReadOnly;
            set => richTextBox.ReadOnly = value;
        }

        public override string Text
        {
            get => richTextBox.Text;
            set => SetText(value ?? string.Empty, WebUtility.HtmlEncode(value ?? string.Empty));
        }

        public string HtmlValue
        {
            get => html;
            set => SetValue(value);
        }

        public void SetValue(string value)
        {
            value = value ?? string.Empty;
            SetText(ToPlainText(value), value);
        }

        public void ScrollToStart()
        {
            richTextBox.SelectionStart = 0;
            richTextBox.ScrollToCaret();
        }

        /// <summary>Shows the whole text in the given font.</summary>
        public void ChangeFontText(Font font)
        {
            if (font == null)
                return;
            richTextBox.SelectAll();
            richTextBox.SelectionFont = font;
            richTextBox.Select(0, 0);
        }

        private void SetText(string text, string value)
        {
            settingValue = true;
            try
            {
                richTextBox.Text = text;
                html = value;
            }
            finally
            {
                settingValue = false;
            }
            OnTextChanged(EventArgs.Empty);
        }

        private void RichTextBox_TextChanged(object sender, EventArgs e)
        {
            if (settingValue)
                return;
            html = ToHtml(richTextBox.Text);
            OnTextChanged(e);
        }

        /// <summary>Raised when the text changes, by typing or by setting it (the owners' handlers take no arguments).</summary>
        public new event Action TextChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            TextChanged?.Invoke();
        }

        private static string ToPlainText(string value)
        {
            string text = Regex.Replace(value, @"<\s*br\s*/?\s*>|</\s*p\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim('\n');
        }

        private static string ToHtml(string text)
        {
            var lines = text.Replace("\r\n", "\n").Split('\n');
            var sb = new System.Text.StringBuilder();
            foreach (var line in lines)
                sb.Append("<p>").Append(WebUtility.HtmlEncode(line)).Append("</p>");
            return sb.ToString();
        }
    }
}
