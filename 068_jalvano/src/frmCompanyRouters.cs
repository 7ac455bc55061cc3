/*
 * Builds the form's controls, then calls TranslateNow, so that call runs only after every control
 * exists.
 */
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls.UI;

namespace jalvano
{
    public partial class frmCompanyRouters : mdiChild
    {
        #region INIT
        public frmCompanyRouters()
        {
            // Must run first, because every control field stays null until this call creates it.
            InitializeComponent();
            this.TranslateNow();
        }
        #endregion
    }
}
