namespace jalvano
{
    partial class frmStockCheck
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
            elbeLix.iPivotGridSetting iPivotGridSetting1 = new elbeLix.iPivotGridSetting();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStockCheck));
            this.iPivotGrid1 = new elbeLix.iPivotGrid();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // iPivotGrid1
            // 
            this.iPivotGrid1.DataSource = null;
            this.iPivotGrid1.ExportVisualSettings = false;
            this.iPivotGrid1.Location = new System.Drawing.Point(0, 0);
            this.iPivotGrid1.Name = "iPivotGrid1";
            iPivotGridSetting1.PivotLayout = null;
            iPivotGridSetting1.PivotTabularCompact = false;
            iPivotGridSetting1.PivotTotalRowPositionFirstLast = false;
            this.iPivotGrid1.Settings = iPivotGridSetting1;
            this.iPivotGrid1.Size = new System.Drawing.Size(952, 608);
            this.iPivotGrid1.TabIndex = 0;
            // 
            // frmStockCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 401);
            this.Name = "frmStockCheck";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmStockCheck";
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private elbeLix.iPivotGrid iPivotGrid1;
    }
}
