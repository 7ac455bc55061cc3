namespace jalvano
{
    partial class frmInvoiceDateValidation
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
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
            this.gvValidatedInvoiceDates = new Telerik.WinControls.UI.RadGridView();
            this.gvNotValidatedInvoiceDates = new Telerik.WinControls.UI.RadGridView();
            this.btnValidateAll = new Telerik.WinControls.UI.RadButton();
            this.splitContainer1 = new Telerik.WinControls.UI.RadSplitContainer();
            this.spNotValidated = new Telerik.WinControls.UI.SplitPanel();
            this.splitPanel2 = new Telerik.WinControls.UI.SplitPanel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvValidatedInvoiceDates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvValidatedInvoiceDates.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvNotValidatedInvoiceDates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvNotValidatedInvoiceDates.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnValidateAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spNotValidated)).BeginInit();
            this.spNotValidated.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).BeginInit();
            this.splitPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // gvValidatedInvoiceDates
            // 
            this.gvValidatedInvoiceDates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvValidatedInvoiceDates.Location = new System.Drawing.Point(0, 0);
            this.gvValidatedInvoiceDates.MasterTemplate.AllowAddNewRow = false;
            this.gvValidatedInvoiceDates.MasterTemplate.AllowDeleteRow = false;
            this.gvValidatedInvoiceDates.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.gvValidatedInvoiceDates.Name = "gvValidatedInvoiceDates";
            this.gvValidatedInvoiceDates.ReadOnly = true;
            this.gvValidatedInvoiceDates.Size = new System.Drawing.Size(1017, 207);
            this.gvValidatedInvoiceDates.TabIndex = 16;
            // 
            // gvNotValidatedInvoiceDates
            // 
            this.gvNotValidatedInvoiceDates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvNotValidatedInvoiceDates.Location = new System.Drawing.Point(0, 25);
            this.gvNotValidatedInvoiceDates.MasterTemplate.AllowAddNewRow = false;
            this.gvNotValidatedInvoiceDates.MasterTemplate.AllowDeleteRow = false;
            this.gvNotValidatedInvoiceDates.MasterTemplate.ViewDefinition = tableViewDefinition2;
            this.gvNotValidatedInvoiceDates.Name = "gvNotValidatedInvoiceDates";
            this.gvNotValidatedInvoiceDates.ReadOnly = true;
            this.gvNotValidatedInvoiceDates.Size = new System.Drawing.Size(1017, 106);
            this.gvNotValidatedInvoiceDates.TabIndex = 17;
            this.gvNotValidatedInvoiceDates.CommandCellClick += new Telerik.WinControls.UI.CommandCellClickEventHandler(this.gvNotValidatedInvoiceDates_CommandCellClick);
            // 
            // btnValidateAll
            // 
            this.btnValidateAll.AutoSize = true;
            this.btnValidateAll.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.btnValidateAll.Image = global::jalvano.Properties.Resources.copy;
            this.btnValidateAll.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnValidateAll.Location = new System.Drawing.Point(4, 4);
            this.btnValidateAll.Name = "btnValidateAll";
            this.btnValidateAll.Size = new System.Drawing.Size(63, 18);
            this.btnValidateAll.TabIndex = 173;
            this.btnValidateAll.Text = "Approve all";
            this.btnValidateAll.Click += new System.EventHandler(this.btnValidateAll_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Controls.Add(this.spNotValidated);
            this.splitContainer1.Controls.Add(this.splitPanel2);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // 
            // 
            this.splitContainer1.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.splitContainer1.Size = new System.Drawing.Size(1017, 342);
            this.splitContainer1.TabIndex = 176;
            this.splitContainer1.TabStop = false;
            // 
            // spNotValidated
            // 
            this.spNotValidated.Controls.Add(this.gvNotValidatedInvoiceDates);
            this.spNotValidated.Controls.Add(this.btnValidateAll);
            this.spNotValidated.Location = new System.Drawing.Point(0, 0);
            this.spNotValidated.Name = "spNotValidated";
            // 
            // 
            // 
            this.spNotValidated.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.spNotValidated.Size = new System.Drawing.Size(1017, 131);
            this.spNotValidated.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0F, -0.112426F);
            this.spNotValidated.SizeInfo.SplitterCorrection = new System.Drawing.Size(0, -38);
            this.spNotValidated.TabIndex = 0;
            this.spNotValidated.TabStop = false;
            this.spNotValidated.Text = "splitPanel1";
            // 
            // splitPanel2
            // 
            this.splitPanel2.Controls.Add(this.gvValidatedInvoiceDates);
            this.splitPanel2.Location = new System.Drawing.Point(0, 135);
            this.splitPanel2.Name = "splitPanel2";
            // 
            // 
            // 
            this.splitPanel2.RootElement.MinSize = new System.Drawing.Size(25, 25);
            this.splitPanel2.Size = new System.Drawing.Size(1017, 207);
            this.splitPanel2.SizeInfo.AutoSizeScale = new System.Drawing.SizeF(0F, 0.112426F);
            this.splitPanel2.SizeInfo.SplitterCorrection = new System.Drawing.Size(0, 38);
            this.splitPanel2.TabIndex = 1;
            this.splitPanel2.TabStop = false;
            this.splitPanel2.Text = "splitPanel2";
            // 
            // frmInvoiceDateValidation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1017, 342);
            this.Controls.Add(this.splitContainer1);
            this.Name = "frmInvoiceDateValidation";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmInvoiceDateValidation";
            this.Load += new System.EventHandler(this.frmInvoiceDateValidation_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvValidatedInvoiceDates.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvValidatedInvoiceDates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvNotValidatedInvoiceDates.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvNotValidatedInvoiceDates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnValidateAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spNotValidated)).EndInit();
            this.spNotValidated.ResumeLayout(false);
            this.spNotValidated.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).EndInit();
            this.splitPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadGridView gvValidatedInvoiceDates;
        private Telerik.WinControls.UI.RadGridView gvNotValidatedInvoiceDates;
        private Telerik.WinControls.UI.RadButton btnValidateAll;
        private Telerik.WinControls.UI.RadSplitContainer splitContainer1;
        private Telerik.WinControls.UI.SplitPanel spNotValidated;
        private Telerik.WinControls.UI.SplitPanel splitPanel2;
    }
}
