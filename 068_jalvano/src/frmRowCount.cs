/*
 * A modal dialog that asks for a first and last row number, each between 1 and int.MaxValue. It
 * closes with OK only when the last number is not below the first. The two NumericUpDown fields
 * hold all of its state. The caller shows the dialog, checks for DialogResult.OK, and then reads
 * FromRowNumber and ToRowNumber, which cast the decimal values to int.
 */
using System;
using System.Windows.Forms;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Asks for a range of row numbers (from and to, both counted from 1). After OK the caller reads
    /// FromRowNumber and ToRowNumber.
    /// </summary>
    public class frmRowCount : Form
    {
        private readonly NumericUpDown numFrom = new NumericUpDown { Minimum = 1, Maximum = int.MaxValue, Value = 1, Width = 120 };
        /// <summary>
        /// Starts at 1000, so if the user changes nothing the dialog returns rows 1 to 1000.
        /// </summary>
        private readonly NumericUpDown numTo = new NumericUpDown { Minimum = 1, Maximum = int.MaxValue, Value = 1000, Width = 120 };

        /// <summary>
        /// Maximum is int.MaxValue on both fields, so this cast to int stays in range.
        /// </summary>
        public int FromRowNumber => (int)numFrom.Value;
        public int ToRowNumber => (int)numTo.Value;

        public frmRowCount()
        {
            Text = Translation.GetTranslation("Rows");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(new Label { Text = Translation.GetTranslation("From row"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(numFrom, 1, 0);
            layout.Controls.Add(new Label { Text = Translation.GetTranslation("To row"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(numTo, 1, 1);

            var ok = new Button { Text = Translation.GetTranslation("OK") };
            // Cancel closes through its own DialogResult. OK has none, so its Click handler can
            // refuse to close the dialog.
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                // Equal values pass, so 5 to 5 selects a single row. 10 to 5 shows the warning and
                // returns without setting DialogResult, which keeps the dialog open for
                // correction.
                if (numTo.Value < numFrom.Value)
                {
                    MessageBox.Show(this, Translation.GetTranslation("The last row must not come before the first"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 2);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            // Enter goes through the same range check as clicking OK, and Escape acts as Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
