namespace jalvoTra

{
    partial class frmCompanyExtensionFee
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pvtgrdExtensionFee = new Telerik.WinControls.UI.RadPivotGrid();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pvtgrdExtensionFee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // pvtgrdExtensionFee
            // 
            this.pvtgrdExtensionFee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pvtgrdExtensionFee.Location = new System.Drawing.Point(0, 0);
            this.pvtgrdExtensionFee.Name = "pvtgrdExtensionFee";
            this.pvtgrdExtensionFee.Size = new System.Drawing.Size(893, 410);
            this.pvtgrdExtensionFee.TabIndex = 14;
            this.pvtgrdExtensionFee.Text = "radPivotGrid1";
            this.pvtgrdExtensionFee.CellFormatting += new Telerik.WinControls.UI.PivotCellEventHandler(this.pvtgrdExtensionFee_CellFormatting);
            this.pvtgrdExtensionFee.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pvtgrdExtensionFee_MouseDown);
            // 
            // frmCompanyExtensionFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(893, 410);
            this.Controls.Add(this.pvtgrdExtensionFee);
            this.Name = "frmCompanyExtensionFee";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmCompanyExtensionFee";
            this.Load += new System.EventHandler(this.frmCompanyExtensionFee_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.pvtgrdExtensionFee, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pvtgrdExtensionFee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Telerik.WinControls.UI.RadPivotGrid pvtgrdExtensionFee;
    }
}
