/*
 * Asks for a count between 1 and 999 in a modal dialog; because 1 is the smallest count allowed, 0
 * can stand for cancel.
 */
using System.Windows.Forms;

namespace jalvoTra
{
    /// <summary>
    /// Asks for a quantity (e.g. how many labels to print). ShowDialog gives the number chosen,
    /// or 0 when the user cancels.
    /// </summary>
    public class frmQuantitySelector : Telerik.WinControls.UI.RadForm
    {
        private readonly NumericUpDown quantity = new NumericUpDown { Minimum = 1, Maximum = 999, Value = 1, Dock = DockStyle.Top };

        public frmQuantitySelector(string title, string message)
        {
            Text = Translations.Translation.GetTranslation(title);
            var label = new Label { Text = Translations.Translation.GetTranslation(message), Dock = DockStyle.Top, Height = 40 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = Translations.Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = Translations.Translation.GetTranslation("OK"), DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(quantity);
            // Docking works from the last control added back to the first, so the buttons take the
            // bottom, the label takes the top, and the quantity box sits below the label.
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 160;
        }

        /// <summary>The quantity chosen; 0 when cancelled.</summary>
        public new int ShowDialog()
        {
            // This method hides Form.ShowDialog rather than overriding it, so the count comes back
            // only through a reference typed as frmQuantitySelector; through a Form reference the
            // caller gets the plain DialogResult.
            return base.ShowDialog() == DialogResult.OK ? (int)quantity.Value : 0;
        }
    }
}
