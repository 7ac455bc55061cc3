/*
 * Offers three mutually exclusive choices for duplicate checking, and the caller reads them
 * through two properties. When both properties are false, the third option, customers and leads
 * together, was chosen.
 */
using System.Windows.Forms;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Asks what imported leads are checked against for duplicates: only customers, only leads, or
    /// both (the default).
    /// </summary>
    public class frmLeadImportOptions : Form
    {
        private readonly RadioButton rbCustomers = new RadioButton { AutoSize = true };
        private readonly RadioButton rbLeads = new RadioButton { AutoSize = true };
        /// <summary>
        /// Radio buttons in the same container exclude each other automatically. Checking rbBoth
        /// here makes it the selection until the user picks another.
        /// </summary>
        private readonly RadioButton rbBoth = new RadioButton { AutoSize = true, Checked = true };

        public bool OnlyCustomers => rbCustomers.Checked;
        /// <summary>
        /// There is no property for rbBoth; the caller infers it from OnlyCustomers and OnlyLeads
        /// both being false.
        /// </summary>
        public bool OnlyLeads => rbLeads.Checked;

        public frmLeadImportOptions()
        {
            Text = Translation.GetTranslation("Lead import");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            rbCustomers.Text = Translation.GetTranslation("Check against customers only");
            rbLeads.Text = Translation.GetTranslation("Check against leads only");
            rbBoth.Text = Translation.GetTranslation("Check against customers and leads");

            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
            // rbBoth is added first so the default option is listed at the top.
            layout.Controls.Add(rbBoth);
            layout.Controls.Add(rbCustomers);
            layout.Controls.Add(rbLeads);

            // OK and Cancel close through their DialogResult alone, and any choice is valid.
            var ok = new Button { Text = Translation.GetTranslation("OK"), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
