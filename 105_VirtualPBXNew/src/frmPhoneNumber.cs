using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    /// <summary>
    /// Asks for a phone number (or, for page groups, an extension from a list), with the priority and
    /// position of a queue member and an optional end time for a scheduled call forward. The caller
    /// shows and hides the parts it needs and sets the texts.
    /// </summary>
    public partial class frmPhoneNumber : RadForm
    {
        /// <summary>Set when the dialog picks a page group member from <see cref="cmbPhones"/>.</summary>
        public bool IsComeFromPaging { get; set; }

        public frmPhoneNumber()
        {
            InitializeComponent();
        }

        private void chkSchedule_CheckStateChanged(object sender, EventArgs e)
        {
            timePickerCFWD.Visible = chkSchedule.Visible && chkSchedule.Checked;
        }

        private void chkSchedule_VisibleChanged(object sender, EventArgs e)
        {
            timePickerCFWD.Visible = chkSchedule.Visible && chkSchedule.Checked;
        }

        private void chkPosition_CheckStateChanged(object sender, EventArgs e)
        {
            numPosition.Enabled = chkPosition.Checked;
        }

        private void frmPhoneNumber_Shown(object sender, EventArgs e)
        {
            if (IsComeFromPaging && cmbPhones.Items.Count > 0 && cmbPhones.SelectedIndex < 0)
                cmbPhones.SelectedIndex = 0;
        }
    }
}
