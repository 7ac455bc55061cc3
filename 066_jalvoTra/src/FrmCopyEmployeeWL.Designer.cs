namespace jalvoTra
{
    partial class FrmCopyEmployeeWL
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
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCopyEmployeeWL));
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.btnClose = new Telerik.WinControls.UI.RadButton();
            this.btnCreate = new Telerik.WinControls.UI.RadButton();
            this.gridWhitelabels = new Telerik.WinControls.UI.RadGridView();
            this.dtpScheduledResetDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radDateLabel = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCreate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridWhitelabels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridWhitelabels.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpScheduledResetDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDateLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel1.Location = new System.Drawing.Point(12, 65);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(313, 18);
            this.radLabel1.TabIndex = 27;
            this.radLabel1.Tag = "Sends a message with a reset link to the following user(s):";
            this.radLabel1.Text = "Pick which whitelabels the employee should be created in";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnClose.Location = new System.Drawing.Point(721, 491);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(67, 24);
            this.btnClose.TabIndex = 29;
            this.btnClose.Text = "Cancel";
            this.btnClose.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCreate.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnCreate.Location = new System.Drawing.Point(579, 491);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(136, 24);
            this.btnCreate.TabIndex = 30;
            this.btnCreate.Text = "Copy Employee";
            this.btnCreate.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCreate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // gridWhitelabels
            // 
            this.gridWhitelabels.Location = new System.Drawing.Point(12, 89);
            // 
            // 
            // 
            this.gridWhitelabels.MasterTemplate.AllowAddNewRow = false;
            this.gridWhitelabels.MasterTemplate.AllowColumnChooser = false;
            this.gridWhitelabels.MasterTemplate.AllowDeleteRow = false;
            this.gridWhitelabels.MasterTemplate.AllowDragToGroup = false;
            this.gridWhitelabels.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.gridWhitelabels.Name = "gridWhitelabels";
            this.gridWhitelabels.Size = new System.Drawing.Size(776, 390);
            this.gridWhitelabels.TabIndex = 31;
            // 
            // dtpScheduledResetDate
            // 
            this.dtpScheduledResetDate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dtpScheduledResetDate.Location = new System.Drawing.Point(12, 24);
            this.dtpScheduledResetDate.Name = "dtpScheduledResetDate";
            this.dtpScheduledResetDate.Size = new System.Drawing.Size(200, 20);
            this.dtpScheduledResetDate.TabIndex = 32;
            this.dtpScheduledResetDate.TabStop = false;
            this.dtpScheduledResetDate.Text = "03 December 2019";
            this.dtpScheduledResetDate.Value = new System.DateTime(2019, 12, 3, 14, 7, 58, 827);
            // 
            // radDateLabel
            // 
            this.radDateLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radDateLabel.Location = new System.Drawing.Point(12, 3);
            this.radDateLabel.Name = "radDateLabel";
            this.radDateLabel.Size = new System.Drawing.Size(220, 18);
            this.radDateLabel.TabIndex = 28;
            this.radDateLabel.Tag = "";
            this.radDateLabel.Text = "When should Identity send a reset email";
            // 
            // FrmCopyEmployeeWL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 524);
            this.Controls.Add(this.radDateLabel);
            this.Controls.Add(this.dtpScheduledResetDate);
            this.Controls.Add(this.gridWhitelabels);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.radLabel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmCopyEmployeeWL";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "FrmCopyEmployeeWL";
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCreate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridWhitelabels.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridWhitelabels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpScheduledResetDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDateLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadButton btnClose;
        private Telerik.WinControls.UI.RadButton btnCreate;
        private Telerik.WinControls.UI.RadGridView gridWhitelabels;
        private Telerik.WinControls.UI.RadDateTimePicker dtpScheduledResetDate;
        private Telerik.WinControls.UI.RadLabel radDateLabel;
    }
}
