using System.Windows.Forms;
using Telerik.WinControls.UI;
using Translations;

namespace jalvoTra
{
    public partial class frmOneTimeDialog : RadForm
    {
        /// <summary>
        /// Caption and message are translation keys. The OK text is not translated.
        /// </summary>
        public frmOneTimeDialog(string caption, string message)
        {
            InitializeComponent();

            this.okayButton.Text = "OK";
            this.okayButton.Click += (o, sender) => { this.Close(); };
            this.dialogMessage.Text = message.GetTranslation();
            this.dontRemindUserAgain.Text = "Don't remind me again.".GetTranslation();
            this.Text = caption.GetTranslation();
        }

        /// <summary>
        /// Shows dialog returning a value stating if the user chose to opt out of the dialog box
        /// </summary>
        /// <returns></returns>
        public new bool ShowDialog()
        {
            // This hides Form.ShowDialog rather than overriding it. A call through a Form variable
            // returns the DialogResult and ignores the checkbox.
            base.ShowDialog();

            // The checkbox state is returned however the dialog was closed.
            return dontRemindUserAgain.Checked;
        }
    }
}
