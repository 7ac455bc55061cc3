namespace VirtualPBXNew
{
    using Microsoft.VisualBasic.CompilerServices;
    [DesignerGenerated]
    public partial class frmIncoming : VpbxStart
    {
        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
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

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            // SuspendLayout
            SuspendLayout();
            // 
            // FrmIncomingNAS
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(740, 554);
            Name = "FrmIncomingNAS";
            Text = "FrmIncomingNAS";
            this.Load += new System.EventHandler(frmIncoming_Load);
            this.Shown += new System.EventHandler(frmIncoming_Shown);
            this.Leave += new System.EventHandler(frmIncoming_Leave);
            this.Enter += new System.EventHandler(frmIncoming_Enter);
            this.GotFocus += new System.EventHandler(frmIncoming_GotFocus);
            ResumeLayout(false);
        }
    }
}
