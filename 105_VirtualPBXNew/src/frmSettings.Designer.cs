using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls.UI;
namespace VirtualPBXNew
{
    [DesignerGenerated()]
    public partial class frmSettings : RadForm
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
        internal Telerik.WinControls.UI.RadLabel lblExtGrid;
        internal Telerik.WinControls.UI.RadLabel lblQueueGrid;
        internal Telerik.WinControls.UI.RadButton btnOK;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.lblExtGrid = new Telerik.WinControls.UI.RadLabel();
            this.lblQueueGrid = new Telerik.WinControls.UI.RadLabel();
            this.btnOK = new Telerik.WinControls.UI.RadButton();
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.txtMyExtension = new Telerik.WinControls.UI.RadTextBox();
            this.lblMyExtension = new Telerik.WinControls.UI.RadLabel();
            this.numExtHor = new Telerik.WinControls.UI.RadSpinEditor();
            this.numExtVer = new Telerik.WinControls.UI.RadSpinEditor();
            this.numQueueHor = new Telerik.WinControls.UI.RadSpinEditor();
            this.numQueueVer = new Telerik.WinControls.UI.RadSpinEditor();
            ((System.ComponentModel.ISupportInitialize)this.lblExtGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lblQueueGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnOK).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.txtMyExtension).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lblMyExtension).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numExtHor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numExtVer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numQueueHor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numQueueVer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // lblExtGrid
            // 
            this.lblExtGrid.Location = new System.Drawing.Point(0, 0);
            this.lblExtGrid.Name = "lblExtGrid";
            this.lblExtGrid.Size = new System.Drawing.Size(140, 18);
            this.lblExtGrid.TabIndex = 0;
            this.lblExtGrid.Text = "Extensions Grid (Hor x Ver)";
            // 
            // lblQueueGrid
            // 
            this.lblQueueGrid.Location = new System.Drawing.Point(0, 64);
            this.lblQueueGrid.Name = "lblQueueGrid";
            this.lblQueueGrid.Size = new System.Drawing.Size(125, 18);
            this.lblQueueGrid.TabIndex = 3;
            this.lblQueueGrid.Text = "Queues Grid (Hor x Ver)";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnOK.Location = new System.Drawing.Point(114, 175);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnCancel.Location = new System.Drawing.Point(33, 175);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // txtMyExtension
            // 
            this.txtMyExtension.Location = new System.Drawing.Point(3, 139);
            this.txtMyExtension.Name = "txtMyExtension";
            this.txtMyExtension.Size = new System.Drawing.Size(84, 20);
            this.txtMyExtension.TabIndex = 5;
            // 
            // lblMyExtension
            // 
            this.lblMyExtension.Location = new System.Drawing.Point(0, 120);
            this.lblMyExtension.Name = "lblMyExtension";
            this.lblMyExtension.Size = new System.Drawing.Size(73, 18);
            this.lblMyExtension.TabIndex = 9;
            this.lblMyExtension.Text = "My Extension";
            // 
            // numExtHor
            // 
            this.numExtHor.Location = new System.Drawing.Point(3, 24);
            this.numExtHor.Name = "numExtHor";
            this.numExtHor.Size = new System.Drawing.Size(40, 20);
            this.numExtHor.TabIndex = 1;
            this.numExtHor.TabStop = false;
            // 
            // numExtVer
            // 
            this.numExtVer.Location = new System.Drawing.Point(49, 24);
            this.numExtVer.Name = "numExtVer";
            this.numExtVer.Size = new System.Drawing.Size(40, 20);
            this.numExtVer.TabIndex = 2;
            this.numExtVer.TabStop = false;
            // 
            // numQueueHor
            // 
            this.numQueueHor.Location = new System.Drawing.Point(3, 88);
            this.numQueueHor.Name = "numQueueHor";
            this.numQueueHor.Size = new System.Drawing.Size(40, 20);
            this.numQueueHor.TabIndex = 3;
            this.numQueueHor.TabStop = false;
            // 
            // numQueueVer
            // 
            this.numQueueVer.Location = new System.Drawing.Point(49, 88);
            this.numQueueVer.Name = "numQueueVer";
            this.numQueueVer.Size = new System.Drawing.Size(40, 20);
            this.numQueueVer.TabIndex = 4;
            this.numQueueVer.TabStop = false;
            // 
            // frmSettings
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(201, 204);
            this.Controls.Add(this.numQueueVer);
            this.Controls.Add(this.numExtVer);
            this.Controls.Add(this.numQueueHor);
            this.Controls.Add(this.numExtHor);
            this.Controls.Add(this.lblMyExtension);
            this.Controls.Add(this.txtMyExtension);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblQueueGrid);
            this.Controls.Add(this.lblExtGrid);
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            ((System.ComponentModel.ISupportInitialize)this.lblExtGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lblQueueGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnOK).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.txtMyExtension).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lblMyExtension).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numExtHor).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numExtVer).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numQueueHor).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numQueueVer).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.Shown += new System.EventHandler(this.frmSettings_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        internal Telerik.WinControls.UI.RadButton btnCancel;
        internal Telerik.WinControls.UI.RadTextBox txtMyExtension;
        internal Telerik.WinControls.UI.RadLabel lblMyExtension;
        internal Telerik.WinControls.UI.RadSpinEditor numExtHor;
        internal Telerik.WinControls.UI.RadSpinEditor numExtVer;
        internal Telerik.WinControls.UI.RadSpinEditor numQueueHor;
        internal Telerik.WinControls.UI.RadSpinEditor numQueueVer;
    }
}
