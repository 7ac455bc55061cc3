/*
 * Shows HTML in a modal dialog that answers like MessageBox.Show. Show builds a form holding a
 * browser pane, an optional system icon and a row of translated buttons, and returns the
 * DialogResult of the button pressed. GetResults chooses the buttons and GetIcon maps the icon
 * kind.
 */
using System.Drawing;
using System.Windows.Forms;
using Translations;

namespace elbeLix
{
    /// <summary>A message box whose text is HTML, shown rendered.</summary>
    public static class HtmlMessageBox
    {
        /// <summary>Shows the HTML text with the caption, buttons and icon given; gives the button chosen.</summary>
        public static DialogResult Show(IWin32Window owner, string html, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var form = new Form
            {
                Text = caption,
                StartPosition = FormStartPosition.CenterParent,
                MinimizeBox = false,
                ShowInTaskbar = false,
                Size = new Size(600, 420)
            })
            {
                // The browser cannot navigate away, shows no context menu and hides script errors.
                var browser = new WebBrowser { Dock = DockStyle.Fill, AllowNavigation = false, IsWebBrowserContextMenuEnabled = false, ScriptErrorsSuppressed = true };
                var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
                // GetIcon gives null for None and any other unmapped kind; the picture box then
                // has no image and is left off the form.
                var iconBox = new PictureBox { Image = GetIcon(icon)?.ToBitmap(), Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };

                foreach (var result in GetResults(buttons))
                {
                    // The caption is the DialogResult name, such as "Cancel", passed through
                    // translation. Setting DialogResult makes a click close the form with that
                    // value.
                    var button = new Button { Text = Translation.GetTranslation(result.ToString()), DialogResult = result };
                    panel.Controls.Add(button);
                    // The first result added becomes the Enter button, which is the rightmost one:
                    // Cancel for OKCancel and No for YesNo.
                    if (form.AcceptButton == null) form.AcceptButton = button;
                    // The last Cancel or No added takes Escape. For YesNoCancel the order is
                    // Cancel, then No, so No wins. For OK, the single button takes Escape.
                    // AbortRetryIgnore gets no Escape button.
                    if (result == DialogResult.Cancel || result == DialogResult.No || buttons == MessageBoxButtons.OK) form.CancelButton = button;
                }

                form.Controls.Add(browser);
                // Controls added later dock first, so the bottom panel and the left icon take
                // their edges before the browser fills what is left.
                if (iconBox.Image != null) form.Controls.Add(iconBox);
                form.Controls.Add(panel);
                // A null html shows an empty page.
                browser.DocumentText = html ?? string.Empty;
                return form.ShowDialog(owner);
            }
        }

        private static DialogResult[] GetResults(MessageBoxButtons buttons)
        {
            // The panel flows right to left, so the first result stands rightmost.
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.Cancel, DialogResult.OK };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Cancel, DialogResult.Retry };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                default: return new[] { DialogResult.OK };
            }
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Information: return SystemIcons.Information;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                default: return null;
            }
        }
    }
}
