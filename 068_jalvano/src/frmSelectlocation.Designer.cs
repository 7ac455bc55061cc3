namespace jalvano
{
    partial class frmSelectlocation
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
            this.iRadDropDownList1 = new elbeLix.iRadDropDownList();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radButton1 = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.iRadDropDownList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
            this.SuspendLayout();
            // 
            // iRadDropDownList1
            // 
            this.iRadDropDownList1.EnableMouseWheel = false;
            this.iRadDropDownList1.Location = new System.Drawing.Point(24, 41);
            this.iRadDropDownList1.MinimumSize = new System.Drawing.Size(45, 20);
            this.iRadDropDownList1.Name = "iRadDropDownList1";
            this.iRadDropDownList1.Size = new System.Drawing.Size(193, 20);
            this.iRadDropDownList1.TabIndex = 0;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(24, 17);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(49, 18);
            this.radLabel1.TabIndex = 1;
            this.radLabel1.Text = "Location";
            // 
            // radButton1
            // 
            this.radButton1.Location = new System.Drawing.Point(24, 68);
            this.radButton1.Name = "radButton1";
            this.radButton1.Size = new System.Drawing.Size(193, 24);
            this.radButton1.TabIndex = 2;
            this.radButton1.Text = "Ok";
            this.radButton1.Click += new System.EventHandler(this.radButton1_Click);
            // 
            // frmSelectlocation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(237, 107);
            this.Controls.Add(this.radButton1);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.iRadDropDownList1);
            this.Name = "frmSelectlocation";
            this.Text = "frmSelectlocation";
            this.Load += new System.EventHandler(this.frmSelectlocation_load);
            ((System.ComponentModel.ISupportInitialize)(this.iRadDropDownList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private elbeLix.iRadDropDownList iRadDropDownList1;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadButton radButton1;
    }
}
