/*
 * Collects a number range, a start date and a listed flag, and on OK expands the range into
 * NumbersInRange. Validation happens in the OK handler: bad input shows a message and keeps the
 * dialog open, while good input fills the list and closes with OK. StartDate and ListedNumber are
 * read straight from the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Translations;

namespace jalvoTra
{
    /// <summary>
    /// Asks for a series of DDI numbers to create for the company: the first and last number, the
    /// start date and whether the numbers are listed. On OK, NumbersInRange holds every number of
    /// the series (first to last, same length).
    /// </summary>
    public class frmCreateDDINumberSeries : Form
    {
        private readonly TextBox txtFrom = new TextBox { Width = 160 };
        private readonly TextBox txtTo = new TextBox { Width = 160 };
        private readonly DateTimePicker dtpStart = new DateTimePicker { Width = 160, Format = DateTimePickerFormat.Short };
        private readonly CheckBox chkListed = new CheckBox { AutoSize = true };

        /// <summary>The numbers of the series; empty until OK.</summary>
        public List<string> NumbersInRange { get; } = new List<string>();

        /// <summary>
        /// Date drops any time of day the picker holds, giving midnight of the chosen day.
        /// </summary>
        public DateTime StartDate => dtpStart.Value.Date;

        public bool ListedNumber => chkListed.Checked;

        public frmCreateDDINumberSeries()
        {
            Text = Translation.GetTranslation("Create number series");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            dtpStart.Value = DateTime.Today;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10), Dock = DockStyle.Fill };
            AddRow(layout, "First number", txtFrom);
            AddRow(layout, "Last number", txtTo);
            AddRow(layout, "Start date", dtpStart);
            AddRow(layout, "Listed number", chkListed);

            var ok = new Button { Text = Translation.GetTranslation("OK") };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += Ok_Click;
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, layout.RowCount);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            // Each call takes the next free row and grows RowCount, so after the four fields the
            // buttons go in row 4.
            int row = layout.RowCount++;
            layout.Controls.Add(new Label { Text = Translation.GetTranslation(label), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(control, 1, row);
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            string from = txtFrom.Text.Trim();
            // A blank last number makes a series of one: "0201" with no last number gives just
            // "0201".
            string to = string.IsNullOrWhiteSpace(txtTo.Text) ? from : txtTo.Text.Trim();
            // Equal lengths keep the padding below meaningful: "0201" to "0203" is accepted, while
            // "99" to "100" is rejected.
            if (!long.TryParse(from, out long first) || !long.TryParse(to, out long last) || last < first || to.Length != from.Length)
            {
                MessageBox.Show(this, Translation.GetTranslation("Enter a first and last number of the same length, the last not below the first."), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Cleared so the list holds only this series.
            NumbersInRange.Clear();
            for (long n = first; n <= last; n++)
                NumbersInRange.Add(n.ToString().PadLeft(from.Length, '0'));
            DialogResult = DialogResult.OK;
        }
    }
}
