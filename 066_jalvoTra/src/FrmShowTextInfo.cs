using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// Shows a longer text (release notes, an alert's full text) in a resizable window with a
    /// scrolling text box; readOnly keeps the text from being edited (it can still be copied).
    /// </summary>
    public class FrmShowTextInfo : RadForm
    {
        private readonly TextBox txtInfo = new TextBox();
        private readonly RadButton btnClose = new RadButton();

        public FrmShowTextInfo(string text, string caption, Icon icon, bool readOnly)
        {
            txtInfo.Multiline = true;
            txtInfo.ScrollBars = ScrollBars.Both;
            txtInfo.WordWrap = true;
            txtInfo.ReadOnly = readOnly;
            txtInfo.Text = (text ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
            txtInfo.Dock = DockStyle.Fill;
            txtInfo.Select(0, 0);

            btnClose.Text = Translations.Translation.GetTranslation("Close");
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Height = 28;
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Click += (s, e) => Close();

            Controls.Add(txtInfo);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            Text = caption;
            if (icon != null)
                Icon = icon;
            ClientSize = new Size(600, 450);
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
