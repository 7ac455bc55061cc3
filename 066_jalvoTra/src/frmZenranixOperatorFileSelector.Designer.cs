namespace jalvoTra
{
    partial class frmZenranixOperatorFileSelector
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
            this.lblBillingType = new Telerik.WinControls.UI.RadLabel();
            this.drpBillingType = new Telerik.WinControls.UI.RadDropDownList();
            this.lblPeriod = new Telerik.WinControls.UI.RadLabel();
            this.rdtpPeriod = new Telerik.WinControls.UI.RadDateTimePicker();
            this.lblFile = new Telerik.WinControls.UI.RadLabel();
            this.txtFilePath = new Telerik.WinControls.UI.RadTextBox();
            this.btnBrowse = new Telerik.WinControls.UI.RadButton();
            this.btnOk = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.lblBillingType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drpBillingType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdtpPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBillingType
            // 
            this.lblBillingType.Location = new System.Drawing.Point(12, 14);
            this.lblBillingType.Name = "lblBillingType";
            this.lblBillingType.Size = new System.Drawing.Size(60, 18);
            this.lblBillingType.TabIndex = 6;
            this.lblBillingType.Text = "Type";
            // 
            // drpBillingType
            // 
            this.drpBillingType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.drpBillingType.Location = new System.Drawing.Point(80, 12);
            this.drpBillingType.Name = "drpBillingType";
            this.drpBillingType.Size = new System.Drawing.Size(160, 20);
            this.drpBillingType.TabIndex = 0;
            // 
            // lblPeriod
            // 
            this.lblPeriod.Location = new System.Drawing.Point(12, 40);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(60, 18);
            this.lblPeriod.TabIndex = 7;
            this.lblPeriod.Text = "Period";
            // 
            // rdtpPeriod
            // 
            this.rdtpPeriod.CustomFormat = "MMMM yyyy";
            this.rdtpPeriod.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.rdtpPeriod.Location = new System.Drawing.Point(80, 38);
            this.rdtpPeriod.Name = "rdtpPeriod";
            this.rdtpPeriod.Size = new System.Drawing.Size(160, 20);
            this.rdtpPeriod.TabIndex = 1;
            // 
            // lblFile
            // 
            this.lblFile.Location = new System.Drawing.Point(12, 66);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(60, 18);
            this.lblFile.TabIndex = 8;
            this.lblFile.Text = "File";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(80, 64);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(230, 20);
            this.txtFilePath.TabIndex = 2;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(316, 62);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(30, 24);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(216, 100);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(62, 24);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(284, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(62, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "CSV files|*.csv|All files|*.*";
            // 
            // frmZenranixOperatorFileSelector
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(358, 136);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.rdtpPeriod);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.drpBillingType);
            this.Controls.Add(this.lblBillingType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmZenranixOperatorFileSelector";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upload operator data";
            this.Load += new System.EventHandler(this.frmZenranixOperatorFileSelector_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lblBillingType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drpBillingType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdtpPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFilePath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadLabel lblBillingType;
        private Telerik.WinControls.UI.RadDropDownList drpBillingType;
        private Telerik.WinControls.UI.RadLabel lblPeriod;
        private Telerik.WinControls.UI.RadDateTimePicker rdtpPeriod;
        private Telerik.WinControls.UI.RadLabel lblFile;
        private Telerik.WinControls.UI.RadTextBox txtFilePath;
        private Telerik.WinControls.UI.RadButton btnBrowse;
        private Telerik.WinControls.UI.RadButton btnOk;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
