/*
 * Modal date prompt whose constructor sets the caption and message, then preselects the given
 * date, or the current time when none is given, before translating the form. OK closes with
 * DialogResult.OK and Cancel with DialogResult.Cancel, and the caller reads the chosen date from
 * the public rdtpDate picker.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public partial class frmSelectDate : RadForm
    {
        public frmSelectDate(string caption, string msg, DateTime? defaultvalue)
        {
            InitializeComponent();
            this.Text = caption;
            lblText.Text = msg;
            if (!defaultvalue.HasValue)
            {
                rdtpDate.Value = DateTime.Now;
            }
            else
            {
                rdtpDate.Value = (DateTime)defaultvalue;
            }

            TranslationsWinForm.FormTranslations.TranslateForm(this);
        }

        private void rbtnOK_Click(object sender, EventArgs e)
        {
            DateTime? dt = rdtpDate.Value;
            if (dt != null)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // DialogResult.None keeps the form open.
                DialogResult = DialogResult.None;
            }
        }

        private void rbtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
