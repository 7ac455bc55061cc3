/*
 * Collects a number range from the user and expands it into one row per number, keeping the
 * leading zeros of the first number. The constructor builds a two-column table of labelled inputs.
 * Ok_Click checks the range and fills ReservedNumbers, which the caller reads after ShowDialog
 * returns OK. Nothing is written until the check passes, so a rejected entry leaves the dialog
 * open and the list untouched.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Translations;

namespace jalvoTra
{
    /// <summary>
    /// Asks for a series of phone numbers to reserve: the first and last number, an optional
    /// price and an optional reservation end. On OK, ReservedNumbers holds one line per number of
    /// the series (number, price, reservation end), the form the reserved-numbers import reads.
    /// </summary>
    public class frmReserveNumberSeries : Form
    {
        private readonly TextBox txtFrom = new TextBox { Width = 160 };
        private readonly TextBox txtTo = new TextBox { Width = 160 };
        private readonly TextBox txtPrice = new TextBox { Width = 160 };
        private readonly CheckBox chkEnd = new CheckBox { AutoSize = true };
        private readonly DateTimePicker dtpEnd = new DateTimePicker { Width = 160, Format = DateTimePickerFormat.Short, Enabled = false };

        /// <summary>The numbers of the series (number, price, reservation end); empty until OK.</summary>
        public List<string[]> ReservedNumbers { get; } = new List<string[]>();

        public frmReserveNumberSeries()
        {
            Text = Translation.GetTranslation("Reserve number series");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // The end date is used only when the box is checked, so the picker stays greyed out
            // until then. Ok_Click reads the check box, not the picker's enabled state.
            chkEnd.CheckedChanged += (s, e) => dtpEnd.Enabled = chkEnd.Checked;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10), Dock = DockStyle.Fill };
            AddRow(layout, "First number", txtFrom);
            AddRow(layout, "Last number", txtTo);
            AddRow(layout, "Price", txtPrice);
            var endPanel = new FlowLayoutPanel { AutoSize = true, Margin = new Padding(0) };
            endPanel.Controls.Add(chkEnd);
            endPanel.Controls.Add(dtpEnd);
            AddRow(layout, "Reservation end", endPanel);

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
            // The post-increment returns the current row count as the free row index and grows the
            // table by one, so each call lands in its own row.
            int row = layout.RowCount++;
            layout.Controls.Add(new Label { Text = Translation.GetTranslation(label), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(control, 1, row);
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            string from = txtFrom.Text.Trim();
            // An empty last number makes a series of one: "0100" on its own reserves just "0100".
            string to = string.IsNullOrWhiteSpace(txtTo.Text) ? from : txtTo.Text.Trim();
            // OK has no DialogResult of its own, so returning here keeps the dialog open. The
            // equal-length rule rejects a range such as "99" to "100", which would otherwise give
            // numbers of mixed widths.
            if (!long.TryParse(from, out long first) || !long.TryParse(to, out long last) || last < first || to.Length != from.Length)
            {
                MessageBox.Show(this, Translation.GetTranslation("Enter a first and last number of the same length, the last not below the first."), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string price = txtPrice.Text.Trim();
            // Unchecked gives an empty end. Checked gives the chosen date at midnight, in the
            // current culture's general date and time format.
            string end = chkEnd.Checked ? dtpEnd.Value.Date.ToString(CultureInfo.CurrentCulture) : "";

            ReservedNumbers.Clear();
            // Each number is padded back to the first number's width. For example, "0098" to
            // "0100" yields "0098", "0099" and "0100", all with the same price and end.
            for (long n = first; n <= last; n++)
                ReservedNumbers.Add(new[] { n.ToString().PadLeft(from.Length, '0'), price, end });
            DialogResult = DialogResult.OK;
        }
    }
}
