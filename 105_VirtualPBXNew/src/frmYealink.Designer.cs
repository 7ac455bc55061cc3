using Microsoft.VisualBasic.CompilerServices;

namespace VirtualPBXNew
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmYealink : Telerik.WinControls.UI.RadForm
    {

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Panel Panel1;
        internal Telerik.WinControls.UI.RadButton btnCancel;
        internal Telerik.WinControls.UI.RadButton btnOK;
        internal Telerik.WinControls.UI.RadPageView RadPageView1;
        internal Telerik.WinControls.UI.RadPageViewPage tabKeys;
        internal Telerik.WinControls.UI.RadPageViewPage RadPageViewPage1;
        internal Telerik.WinControls.UI.RadPageViewPage tabMemory;
        internal Telerik.WinControls.UI.RadTextBox txtL6;
        internal Telerik.WinControls.UI.RadTextBox txtL5;
        internal Telerik.WinControls.UI.RadTextBox txtL4;
        internal Telerik.WinControls.UI.RadTextBox txtL3;
        internal Telerik.WinControls.UI.RadTextBox txtL2;
        internal Telerik.WinControls.UI.RadTextBox txtL1;
        internal RadRoundButton RadRoundButton6;
        internal RadRoundButton RadRoundButton5;
        internal RadRoundButton RadRoundButton4;
        internal RadRoundButton RadRoundButton3;
        internal RadRoundButton RadRoundButton2;
        internal RadRoundButton RadRoundButton1;
        internal Telerik.WinControls.UI.RadButton RadButton9;
        internal Telerik.WinControls.UI.RadButton RadButton8;
        internal Telerik.WinControls.UI.RadButton RadButton7;
        internal Telerik.WinControls.UI.RadButton RadButton6;
        internal Telerik.WinControls.UI.RadButton RadButton5;
        internal Telerik.WinControls.UI.RadButton RadButton4;
        internal Telerik.WinControls.UI.RadButton RadButton3;
        internal Telerik.WinControls.UI.RadButton RadButton2;
        internal Telerik.WinControls.UI.RadButton RadButton1;
        internal Telerik.WinControls.UI.RadTextBox txtM9;
        internal Telerik.WinControls.UI.RadTextBox txtM8;
        internal Telerik.WinControls.UI.RadTextBox txtM7;
        internal Telerik.WinControls.UI.RadTextBox txtM6;
        internal Telerik.WinControls.UI.RadTextBox txtM5;
        internal Telerik.WinControls.UI.RadTextBox txtM4;
        internal Telerik.WinControls.UI.RadTextBox txtM3;
        internal Telerik.WinControls.UI.RadTextBox txtM2;
        internal Telerik.WinControls.UI.RadTextBox txtM1;
        internal Telerik.WinControls.UI.RadButton RadButton10;
        internal Telerik.WinControls.UI.RadTextBox txtM10;
        internal Telerik.WinControls.UI.RadPanel rpnl6;
        internal Telerik.WinControls.UI.RadPanel rpnl4;
        internal Telerik.WinControls.UI.RadPanel rpnl2;
        internal Telerik.WinControls.UI.RadPanel rpnl5;
        internal Telerik.WinControls.UI.RadPanel rpnl3;
        internal Telerik.WinControls.UI.RadPanel rpnl1;
        internal Telerik.WinControls.UI.RadLabel lblMemory;
        internal Telerik.WinControls.UI.RadLabel lblFunction;
        internal Telerik.WinControls.UI.RadTextBox txtN4;
        internal Telerik.WinControls.UI.RadTextBox txtN6;
        internal Telerik.WinControls.UI.RadTextBox txtN5;
        internal Telerik.WinControls.UI.RadTextBox txtN3;
        internal Telerik.WinControls.UI.RadTextBox txtN2;
        internal Telerik.WinControls.UI.RadTextBox txtN1;
        internal System.Windows.Forms.Panel Panel2;
        internal Telerik.WinControls.UI.RadLabel RadLabel1;
    }
}
