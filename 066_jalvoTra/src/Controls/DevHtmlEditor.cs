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
    public class DevHtmlEditor : UserControl, System.ComponentModel.ISupportInitialize
    {
        private readonly RichTextBox richTextBox = new RichTextBox();
        private string html = string.Empty;
        private bool settingValue;

        public DevHtmlEditor()
        {
            richTextBox.Dock = DockStyle.Fill;
            richTextBox.TextChanged += RichTextBox_TextChanged;
            richTextBox.PreviewKeyDown += (s, e) => keyDownClicked?.Invoke(e);
            Controls.Add(richTextBox);
        }

        /// <summary>The designers of the forms that hold the field (frmEditBox, frmRadTaskDetail) bracket its setup with these.</summary>
        public void BeginInit() { }

        public void EndInit() { }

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

        /// <summary>Whether HTML is kept (otherwise the field holds its plain text only).</summary>
        public bool AllowHtml { get; set; } = true;

        /// <summary>The longest text that can be typed; 0 or less means no limit.</summary>
        public int MaxLength
        {
            get => richTextBox.MaxLength == int.MaxValue ? -1 : richTextBox.MaxLength;
            set => richTextBox.MaxLength = value > 0 ? value : int.MaxValue;
        }

        public string ThemeName { get; set; }

        public Telerik.WinControls.RootRadElement RootElement { get; } = new Telerik.WinControls.RootRadElement();

        /// <summary>Raised for each key pressed in the field (before the field handles it).</summary>
        public event Action<PreviewKeyDownEventArgs> KeyDownClicked
        {
            add { keyDownClicked += value; }
            remove { keyDownClicked -= value; }
        }
        private Action<PreviewKeyDownEventArgs> keyDownClicked;

        /// <summary>The font new text is shown in; the text already there is shown in it too.</summary>
        public void SetDefaultFont(Font font)
        {
            RichControlDefaultFont = font;
            ChangeFontText(font);
        }

        /// <summary>The field's text without markup.</summary>
        public string GetPlainText()
        {
            return richTextBox.Text;
        }

        /// <summary>The field's text without markup.</summary>
        public string PlainText => GetPlainText();

        /// <summary>Whether the field has been loaded (shown for the first time).</summary>
        public bool IsLoaded { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            IsLoaded = true;
            base.OnLoad(e);
        }

        /// <summary>Puts a line break at the caret.</summary>
        public void InsertLineBreak()
        {
            richTextBox.SelectedText = "\n";
        }

        /// <summary>The field's HTML as a whole mail body, in the field's font.</summary>
        public string HtmlEmailFormat
        {
            get
            {
                Font font = richTextBox.Font;
                return "<html><body style=\"font-family:" + font.FontFamily.Name + ";font-size:" + font.SizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt\">"
                    + html.Replace("<html>", "").Replace("</html>", "") + "</body></html>";
            }
        }

        /// <summary>The text as a WordprocessingML (Word 2003 XML) document, one paragraph per line.</summary>
        public string WordMLText
        {
            get
            {
                var sb = new System.Text.StringBuilder();
                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><?mso-application progid=\"Word.Document\"?>");
                sb.Append("<w:wordDocument xmlns:w=\"http://schemas.microsoft.com/office/word/2003/wordml\"><w:body>");
                foreach (string line in richTextBox.Text.Replace("\r\n", "\n").Split('\n'))
                    sb.Append("<w:p><w:r><w:t>").Append(System.Security.SecurityElement.Escape(line)).Append("</w:t></w:r></w:p>");
                sb.Append("</w:body></w:wordDocument>");
                return sb.ToString();
            }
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
