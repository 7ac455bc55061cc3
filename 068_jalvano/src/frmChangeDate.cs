using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Translations;

namespace jalvano
{
    /// <summary>
    /// Asks for one date. The caption and the label come from the caller; the picker starts at the
    /// given date and its value is read by the caller after OK.
    /// </summary>
    public class frmChangeDate : Form
    {
        public RadDateTimePicker rdtpDate;

        public frmChangeDate(string caption, string label, DateTime date)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            rdtpDate = new RadDateTimePicker { Width = 160, Format = DateTimePickerFormat.Short };
            // A row without a date gives DateTime.MinValue, which the picker cannot show: today is
            // offered instead.
            rdtpDate.Value = date < DateTimePicker.MinimumDateTime ? DateTime.Today : date;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(rdtpDate, 1, 0);

            var ok = new Button { Text = Translation.GetTranslation("OK"), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 1);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
