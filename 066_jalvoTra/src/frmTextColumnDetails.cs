/*
 * Shows the given text read-only in a multiline box that fills the window, with the header as the
 * title, centered over the parent form.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public partial class frmTextColumnDetails : RadForm
    {
        public frmTextColumnDetails(string header, string content)
        {
            InitializeComponent();
            Text = header;
            radTextBoxControl1.IsReadOnly = true;
            radTextBoxControl1.Text = content;
            StartPosition = FormStartPosition.CenterParent;
            radTextBoxControl1.HideSelection = true;
        }
    }
}
