namespace jalvano
{
    partial class frmSmsBatchReports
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
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.dtgSmsBatch = new Telerik.WinControls.UI.RadGridView();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgSmsBatch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgSmsBatch.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // dtgSmsBatch
            // 
            this.dtgSmsBatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgSmsBatch.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.dtgSmsBatch.MasterTemplate.AllowAddNewRow = false;
            this.dtgSmsBatch.MasterTemplate.AllowDeleteRow = false;
            this.dtgSmsBatch.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.dtgSmsBatch.Name = "dtgSmsBatch";
            this.dtgSmsBatch.ReadOnly = true;
            this.dtgSmsBatch.ShowGroupPanel = false;
            this.dtgSmsBatch.Size = new System.Drawing.Size(788, 708);
            this.dtgSmsBatch.TabIndex = 14;
            this.dtgSmsBatch.Text = "radGridView1";
            this.dtgSmsBatch.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.dtgSmsBatch_ViewCellFormatting);
            this.dtgSmsBatch.ChildViewExpanding += new Telerik.WinControls.UI.ChildViewExpandingEventHandler(this.dtgSmsBatch_ChildViewExpanding);
            this.dtgSmsBatch.RowSourceNeeded += new Telerik.WinControls.UI.GridViewRowSourceNeededEventHandler(this.dtgSmsBatch_RowSourceNeeded);
            // 
            // frmSmsBatchReports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 708);
            this.Controls.Add(this.dtgSmsBatch);
            this.Name = "frmSmsBatchReports";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmSmsBatchReports";
            this.Load += new System.EventHandler(this.frmSmsBatchReports_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.dtgSmsBatch, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgSmsBatch.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtgSmsBatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadGridView dtgSmsBatch;
    }
}
