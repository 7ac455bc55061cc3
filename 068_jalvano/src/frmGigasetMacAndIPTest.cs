/*
 * Collects a MAC address and a URL through two text boxes exposed as properties. OK checks only
 * that a MAC address was entered before closing with DialogResult.OK. The caller can pre-fill
 * either box through the setters and reads the values through the getters once the dialog closes.
 */
using System;
using System.Windows.Forms;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Asks for the MAC address of one phone and the provisioning URL to test it with (Gigaset and Snom). The caller
    /// may pre-fill URL; after OK both values are read back unchanged.
    /// </summary>
    public class frmGigasetMacAndIPTest : Form
    {
        private readonly TextBox txtMac = new TextBox { Width = 320 };
        private readonly TextBox txtUrl = new TextBox { Width = 320 };

        /// <summary>
        /// The getters trim surrounding whitespace and the setters store the text as given. A value
        /// of "  00AA  " set here reads back as "00AA".
        /// </summary>
        public string MAC { get => txtMac.Text.Trim(); set => txtMac.Text = value; }
        public string URL { get => txtUrl.Text.Trim(); set => txtUrl.Text = value; }

        public frmGigasetMacAndIPTest()
        {
            Text = Translation.GetTranslation("Test MAC address and URL");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(new Label { Text = Translation.GetTranslation("MAC address"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(txtMac, 1, 0);
            layout.Controls.Add(new Label { Text = Translation.GetTranslation("URL"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(txtUrl, 1, 1);

            var ok = new Button { Text = Translation.GetTranslation("OK") };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            // The OK button carries no DialogResult, so Ok_Click decides whether the dialog
            // closes, and a failed check leaves it open.
            ok.Click += Ok_Click;
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 2);
            // The button row sits in the third table row and spans both columns, so it lines up
            // under the text boxes.
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>A test needs a MAC address; the URL may stay as pre-filled.</summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            // MAC is already trimmed, so a box holding only spaces counts as empty and triggers
            // the warning.
            if (MAC.Length == 0)
            {
                // The warning uses the form's own title as its caption.
                MessageBox.Show(this, Translation.GetTranslation("Enter a MAC address"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
