namespace jalvano
{
    partial class frmIncorrectLeads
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radGridViewProduct = new Telerik.WinControls.UI.RadGridView();
            this.labelWaiting = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonDelLeads = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewProduct.MasterTemplate)).BeginInit();
            this.radGridViewProduct.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radGridViewProduct);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(890, 615);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Real Company Exist In Leads";
            // 
            // radGridViewProduct
            // 
            this.radGridViewProduct.AutoGenerateHierarchy = true;
            this.radGridViewProduct.AutoSizeRows = true;
            this.radGridViewProduct.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(240)))), ((int)(((byte)(249)))));
            this.radGridViewProduct.Controls.Add(this.labelWaiting);
            this.radGridViewProduct.Cursor = System.Windows.Forms.Cursors.Default;
            this.radGridViewProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridViewProduct.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radGridViewProduct.ForeColor = System.Drawing.SystemColors.ControlText;
            this.radGridViewProduct.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radGridViewProduct.Location = new System.Drawing.Point(3, 18);
            // 
            // 
            // 
            this.radGridViewProduct.MasterTemplate.AllowAddNewRow = false;
            this.radGridViewProduct.MasterTemplate.MultiSelect = true;
            this.radGridViewProduct.Name = "radGridViewProduct";
            this.radGridViewProduct.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radGridViewProduct.ShowGroupPanel = false;
            this.radGridViewProduct.Size = new System.Drawing.Size(884, 594);
            this.radGridViewProduct.TabIndex = 18;
            this.radGridViewProduct.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.radGridViewProduct_CellBeginEdit);
            // 
            // labelWaiting
            // 
            this.labelWaiting.AutoSize = true;
            this.labelWaiting.Location = new System.Drawing.Point(398, 322);
            this.labelWaiting.Name = "labelWaiting";
            this.labelWaiting.Size = new System.Drawing.Size(76, 13);
            this.labelWaiting.TabIndex = 1;
            this.labelWaiting.Text = "Please wait ...";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(890, 615);
            this.panel2.TabIndex = 21;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radLabel1);
            this.panel3.Controls.Add(this.buttonDelLeads);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(896, 39);
            this.panel3.TabIndex = 22;
            // 
            // buttonDelLeads
            // 
            this.buttonDelLeads.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelLeads.Image = global::jalvano.Properties.Resources.del1;
            this.buttonDelLeads.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDelLeads.Location = new System.Drawing.Point(816, 4);
            this.buttonDelLeads.Name = "buttonDelLeads";
            this.buttonDelLeads.Size = new System.Drawing.Size(70, 30);
            this.buttonDelLeads.TabIndex = 1;
            this.buttonDelLeads.Text = "Leads";
            this.buttonDelLeads.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelLeads.UseVisualStyleBackColor = true;
            this.buttonDelLeads.Click += new System.EventHandler(this.buttonDelLeads_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.progressBar);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 660);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(896, 25);
            this.panel4.TabIndex = 23;
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar.Location = new System.Drawing.Point(0, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(896, 25);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 39);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(896, 621);
            this.tableLayoutPanel1.TabIndex = 24;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(12, 12);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(55, 18);
            this.radLabel1.TabIndex = 2;
            this.radLabel1.Text = "radLabel1";
            this.radLabel1.Visible = false;
            // 
            // frmIncorrectLeads
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(896, 685);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Name = "frmIncorrectLeads";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Incorrect Leads";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmIncorrectLeads_FormClosing);
            this.Shown += new System.EventHandler(this.frmIncorrectLeads_Shown);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewProduct.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridViewProduct)).EndInit();
            this.radGridViewProduct.ResumeLayout(false);
            this.radGridViewProduct.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        public Telerik.WinControls.UI.RadGridView radGridViewProduct;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelWaiting;
        private System.Windows.Forms.Button buttonDelLeads;
        private Telerik.WinControls.UI.RadLabel radLabel1;
    }
}
