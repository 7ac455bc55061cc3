// Stand-in for WinHtmlEditor.HTMLEditor (WinHtmlEditor library, not served here). Only the members
// the callers use: an HTML editing surface (a WebBrowser in design mode) whose body is BodyHTML.
using System.Windows.Forms;

namespace WinHtmlEditor
{
    public class HTMLEditor : UserControl
    {
        private readonly WebBrowser browser = new Browser();

        /// <summary>A WebBrowser whose Text is ignored, as .NET's is (Mono's throws when it is set, as a form's translation does).</summary>
        private sealed class Browser : WebBrowser
        {
            public override string Text { get => string.Empty; set { } }
        }
        private string bodyHtml = string.Empty;

        public HTMLEditor()
        {
            browser.Dock = DockStyle.Fill;
            browser.DocumentCompleted += (s, e) =>
            {
                if (browser.Document?.Body != null)
                    browser.Document.Body.InnerHtml = bodyHtml;
                if (browser.Document?.DomDocument != null)
                    browser.Document.DomDocument.GetType().InvokeMember("designMode", System.Reflection.BindingFlags.SetProperty, null, browser.Document.DomDocument, new object[] { ReadOnly ? "Off" : "On" });
            };
            Controls.Add(browser);
        }

        /// <summary>The HTML of the mail body as edited.</summary>
        public string BodyHTML
        {
            get => browser.Document?.Body != null ? browser.Document.Body.InnerHtml ?? string.Empty : bodyHtml;
            set
            {
                bodyHtml = value ?? string.Empty;
                HasChanges = true;
                if (browser.Document?.Body != null)
                    browser.Document.Body.InnerHtml = bodyHtml;
                else if (IsHandleCreated)
                    browser.DocumentText = "<html><body>" + bodyHtml + "</body></html>";
            }
        }

        /// <summary>The body's text without markup; setting it shows the text as the body.</summary>
        public string BodyText
        {
            get => browser.Document?.Body != null ? browser.Document.Body.InnerText ?? string.Empty : System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(bodyHtml, "<[^>]*>", string.Empty));
            set => BodyHTML = System.Net.WebUtility.HtmlEncode(value ?? string.Empty).Replace("\r\n", "<br/>").Replace("\n", "<br/>");
        }

        /// <summary>Set when the body is set; the owner clears it after saving.</summary>
        public bool HasChanges { get; set; }

        /// <summary>Whether the body can be edited.</summary>
        public bool ReadOnly { get; set; }

        /// <summary>Puts the keyboard focus into the editing surface.</summary>
        public void FocusHTMLEditor()
        {
            browser.Focus();
            browser.Document?.Body?.Focus();
        }

        /// <summary>
        /// Inserts markup at the caret (replacing a selection); without a loaded document it is
        /// appended to the body.
        /// </summary>
        public void InsertHTML(string html)
        {
            html = html ?? string.Empty;
            var dom = browser.Document?.DomDocument;
            if (dom != null && !ReadOnly)
            {
                try
                {
                    var flags = System.Reflection.BindingFlags.GetProperty;
                    var selection = dom.GetType().InvokeMember("selection", flags, null, dom, null);
                    var range = selection.GetType().InvokeMember("createRange", System.Reflection.BindingFlags.InvokeMethod, null, selection, null);
                    range.GetType().InvokeMember("pasteHTML", System.Reflection.BindingFlags.InvokeMethod, null, range, new object[] { html });
                    HasChanges = true;
                    return;
                }
                catch (System.Exception)
                {
                    // No caret to paste at (e.g. a control selection): the markup is appended below.
                }
            }
            BodyHTML = BodyHTML + html;
        }

        /// <summary>Inserts plain text at the caret, as InsertHTML does with markup.</summary>
        public void InsertTextAtCurrentPosition(string text)
        {
            InsertHTML(System.Net.WebUtility.HtmlEncode(text ?? string.Empty).Replace("\r\n", "<br/>").Replace("\n", "<br/>"));
        }

        /// <summary>The src values of the body's images, in document order.</summary>
        public System.Collections.Generic.List<string> GetAllImagesSRC()
        {
            var list = new System.Collections.Generic.List<string>();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(BodyHTML, "<img[^>]*?\\ssrc\\s*=\\s*[\"']([^\"']*)[\"']", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                list.Add(m.Groups[1].Value);
            }
            return list;
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            browser.DocumentText = "<html><body>" + bodyHtml + "</body></html>";
        }
    }
}
