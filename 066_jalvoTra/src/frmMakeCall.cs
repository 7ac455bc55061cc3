/*
 * A modal dialog that lists the caller's non-blank numbers above a text box holding the number to
 * dial. Picking a list entry copies its number into the box, and Call dials whatever the box
 * holds, so the user can also type or edit a number. The dialog closes with OK only after the dial
 * call completes without an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using jalvoTra.Classes;
using Translations;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// Lets the user call one of the given numbers (or one typed in) from the user's own
    /// extension.
    /// </summary>
    public class frmMakeCall : Form
    {
        private readonly ListBox lstNumbers = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox txtNumber = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Kept in the same order as the list entries, so a list index is also an index into this
        /// list.
        /// </summary>
        private readonly List<PhoneNumberDetail> numbers;

        public frmMakeCall(List<PhoneNumberDetail> phoneNumbers, MyLogin login)
        {
            numbers = (phoneNumbers ?? new List<PhoneNumberDetail>()).Where(p => !string.IsNullOrWhiteSpace(p.Number)).ToList();
            Text = Translation.GetTranslation("Make call") + (string.IsNullOrWhiteSpace(login?.Extension) ? "" : " - " + login.Extension);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Width = 420;
            Height = 360;

            foreach (var p in numbers)
                lstNumbers.Items.Add(string.IsNullOrWhiteSpace(p.Description) ? p.Number : p.Description + " : " + p.Number);
            lstNumbers.SelectedIndexChanged += (s, e) =>
            {
                if (lstNumbers.SelectedIndex >= 0) txtNumber.Text = numbers[lstNumbers.SelectedIndex].Number;
            };
            lstNumbers.DoubleClick += (s, e) => Call();

            var call = new Button { Text = Translation.GetTranslation("Call") };
            var cancel = new Button { Text = Translation.GetTranslation("Cancel"), DialogResult = DialogResult.Cancel };
            call.Click += (s, e) => Call();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(call);
            var numberPanel = new Panel { Dock = DockStyle.Bottom, Height = 28, Padding = new Padding(6, 2, 6, 2) };
            numberPanel.Controls.Add(txtNumber);

            Controls.Add(lstNumbers);
            Controls.Add(numberPanel);
            Controls.Add(buttons);
            AcceptButton = call;
            CancelButton = cancel;
            // Setting the index here raises SelectedIndexChanged, which fills the text box with
            // the first number.
            if (numbers.Count > 0) lstNumbers.SelectedIndex = 0;
        }

        private async void Call()
        {
            string number = txtNumber.Text.Trim();
            if (string.IsNullOrWhiteSpace(number)) return;
            // The entry's description is used only when the box still holds that entry's exact
            // number; a typed or edited number is labelled with the number itself.
            var detail = lstNumbers.SelectedIndex >= 0 && numbers[lstNumbers.SelectedIndex].Number == number ? numbers[lstNumbers.SelectedIndex] : null;
            // Disabling the form blocks a second call while the dial is awaited; it is enabled
            // again only on failure, since success closes the dialog.
            Enabled = false;
            try
            {
                await Helper.DialNumberAsync(number, detail?.Description ?? number);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Enabled = true;
                Helper.ShowException(ex);
            }
        }
    }
}
