namespace jalvano
{
    partial class frmWLOperatorProgramsCopyToOperator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWLOperatorProgramsCopyToOperator));
            this.cmbFromCompany = new elbeLix.iRadDropDownList();
            this.cmbToCompany = new elbeLix.iRadDropDownList();
            this.btnOk = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.btnTransfer = new RadRoundButton();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFromCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbToCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTransfer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbFromCompany
            // 
            this.cmbFromCompany.AutoSize = false;
            this.cmbFromCompany.Location = new System.Drawing.Point(12, 30);
            this.cmbFromCompany.Name = "cmbFromCompany";
            this.cmbFromCompany.Size = new System.Drawing.Size(153, 34);
            this.cmbFromCompany.TabIndex = 0;
            this.cmbFromCompany.Text = "radDropDownList1";
            // 
            // cmbToCompany
            // 
            this.cmbToCompany.AutoSize = false;
            this.cmbToCompany.Location = new System.Drawing.Point(211, 30);
            this.cmbToCompany.Name = "cmbToCompany";
            this.cmbToCompany.Size = new System.Drawing.Size(154, 34);
            this.cmbToCompany.TabIndex = 1;
            this.cmbToCompany.Text = "radDropDownList2";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(235, 74);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(62, 24);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(303, 74);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(62, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(12, 12);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(32, 18);
            this.radLabel1.TabIndex = 5;
            this.radLabel1.Text = "From";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(221, 12);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(19, 18);
            this.radLabel2.TabIndex = 5;
            this.radLabel2.Text = "To";
            // 
            // btnTransfer
            // 
            this.btnTransfer.Image = ((System.Drawing.Image)(resources.GetObject("btnTransfer.Image")));
            this.btnTransfer.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnTransfer.Location = new System.Drawing.Point(171, 30);
            this.btnTransfer.Name = "btnTransfer";
            this.btnTransfer.Size = new System.Drawing.Size(34, 34);
            this.btnTransfer.TabIndex = 4;
            // 
            // frmWLOperatorProgramsCopyToOperator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 110);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.btnTransfer);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cmbToCompany);
            this.Controls.Add(this.cmbFromCompany);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmWLOperatorProgramsCopyToOperator";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.Text = "WLOperatorProgramsProcessManagement";
            this.ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)(this.cmbFromCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbToCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTransfer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private elbeLix.iRadDropDownList cmbFromCompany;
        private elbeLix.iRadDropDownList cmbToCompany;
        private Telerik.WinControls.UI.RadButton btnOk;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private RadRoundButton btnTransfer;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
    }
}
