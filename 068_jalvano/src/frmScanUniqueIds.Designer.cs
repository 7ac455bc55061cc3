namespace jalvano
{
    partial class frmScanUniqueIds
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
            this.radLabelScan = new Telerik.WinControls.UI.RadLabel();
            this.radProducts = new Telerik.WinControls.UI.RadDropDownList();
            this.radButton1 = new Telerik.WinControls.UI.RadButton();
            this.radLabelProducts = new Telerik.WinControls.UI.RadLabel();
            this.radLabelMultilpleProducts = new Telerik.WinControls.UI.RadLabel();
            this.radTextBox1 = new Telerik.WinControls.UI.RadTextBox();
            this.radButton3 = new Telerik.WinControls.UI.RadButton();
            this.radLabelError = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelScan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radProducts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelProducts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelMultilpleProducts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelError)).BeginInit();
            this.SuspendLayout();
            // 
            // radLabelScan
            // 
            this.radLabelScan.Location = new System.Drawing.Point(9, 12);
            this.radLabelScan.Name = "radLabelScan";
            this.radLabelScan.Size = new System.Drawing.Size(81, 18);
            this.radLabelScan.TabIndex = 0;
            this.radLabelScan.Text = "Scan unique ID";
            // 
            // radProducts
            // 
            this.radProducts.Location = new System.Drawing.Point(96, 39);
            this.radProducts.Name = "radProducts";
            this.radProducts.Size = new System.Drawing.Size(182, 20);
            this.radProducts.TabIndex = 5;
            // 
            // radButton1
            // 
            this.radButton1.Location = new System.Drawing.Point(96, 84);
            this.radButton1.Name = "radButton1";
            this.radButton1.Size = new System.Drawing.Size(182, 24);
            this.radButton1.TabIndex = 3;
            this.radButton1.Text = "Ok";
            this.radButton1.Click += new System.EventHandler(this.radButton1_Click);
            // 
            // radLabelProducts
            // 
            this.radLabelProducts.Location = new System.Drawing.Point(9, 38);
            this.radLabelProducts.Name = "radLabelProducts";
            this.radLabelProducts.Size = new System.Drawing.Size(53, 18);
            this.radLabelProducts.TabIndex = 4;
            this.radLabelProducts.Text = "Products:";
            // 
            // radLabelMultilpleProducts
            // 
            this.radLabelMultilpleProducts.ForeColor = System.Drawing.Color.DarkRed;
            this.radLabelMultilpleProducts.Location = new System.Drawing.Point(96, 60);
            this.radLabelMultilpleProducts.Name = "radLabelMultilpleProducts";
            this.radLabelMultilpleProducts.Size = new System.Drawing.Size(2, 2);
            this.radLabelMultilpleProducts.TabIndex = 6;
            // 
            // radTextBox1
            // 
            this.radTextBox1.Location = new System.Drawing.Point(96, 12);
            this.radTextBox1.Name = "radTextBox1";
            this.radTextBox1.Size = new System.Drawing.Size(182, 20);
            this.radTextBox1.TabIndex = 2;
            this.radTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radTextBox1_KeyDown);
            // 
            // radButton3
            // 
            this.radButton3.Location = new System.Drawing.Point(258, 12);
            this.radButton3.Name = "radButton3";
            this.radButton3.Size = new System.Drawing.Size(20, 20);
            this.radButton3.TabIndex = 7;
            this.radButton3.Text = "+";
            this.radButton3.Click += new System.EventHandler(this.radButton3_Click);
            // 
            // radLabelError
            // 
            this.radLabelError.ForeColor = System.Drawing.Color.Brown;
            this.radLabelError.Location = new System.Drawing.Point(160, 60);
            this.radLabelError.Name = "radLabelError";
            this.radLabelError.Size = new System.Drawing.Size(2, 2);
            this.radLabelError.TabIndex = 8;
            // 
            // frmScanUniqueIds
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(289, 120);
            this.Controls.Add(this.radLabelError);
            this.Controls.Add(this.radButton3);
            this.Controls.Add(this.radTextBox1);
            this.Controls.Add(this.radLabelMultilpleProducts);
            this.Controls.Add(this.radLabelProducts);
            this.Controls.Add(this.radButton1);
            this.Controls.Add(this.radProducts);
            this.Controls.Add(this.radLabelScan);
            this.Name = "frmScanUniqueIds";
            this.Text = "frmScanUniqueIds";
            this.Load += new System.EventHandler(this.frmScanUniqueIds_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radLabelScan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radProducts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelProducts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelMultilpleProducts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadLabel radLabelScan;
        private Telerik.WinControls.UI.RadDropDownList radProducts;
        private Telerik.WinControls.UI.RadButton radButton1;
        private Telerik.WinControls.UI.RadLabel radLabelProducts;
        private Telerik.WinControls.UI.RadLabel radLabelMultilpleProducts;
        private Telerik.WinControls.UI.RadTextBox radTextBox1;
        private Telerik.WinControls.UI.RadButton radButton3;
        private Telerik.WinControls.UI.RadLabel radLabelError;
    }
}
