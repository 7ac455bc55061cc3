namespace jalvoTra
{
    partial class frmImportSIM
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
            this.buttonChooseFiles = new Telerik.WinControls.UI.RadButton();
            this.groupNetworkOperator = new System.Windows.Forms.GroupBox();
            this.radioLorvaNo = new System.Windows.Forms.RadioButton();
            this.radioSYSAZA = new System.Windows.Forms.RadioButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.labelProgress = new System.Windows.Forms.Label();
            this.groupBoxSimCardType = new System.Windows.Forms.GroupBox();
            this.radioESim = new System.Windows.Forms.RadioButton();
            this.radioNormal = new System.Windows.Forms.RadioButton();
            this.radioSmartwatch = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonChooseFiles)).BeginInit();
            this.groupNetworkOperator.SuspendLayout();
            this.groupBoxSimCardType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // buttonChooseFiles
            // 
            this.buttonChooseFiles.Location = new System.Drawing.Point(12, 154);
            this.buttonChooseFiles.Name = "buttonChooseFiles";
            this.buttonChooseFiles.Size = new System.Drawing.Size(240, 52);
            this.buttonChooseFiles.TabIndex = 67;
            this.buttonChooseFiles.Text = "Choose Files";
            this.buttonChooseFiles.Click += new System.EventHandler(this.buttonChooseFiles_Click);
            // 
            // groupNetworkOperator
            // 
            this.groupNetworkOperator.Controls.Add(this.radioLorvaNo);
            this.groupNetworkOperator.Controls.Add(this.radioSYSAZA);
            this.groupNetworkOperator.Location = new System.Drawing.Point(12, 12);
            this.groupNetworkOperator.Name = "groupNetworkOperator";
            this.groupNetworkOperator.Size = new System.Drawing.Size(240, 54);
            this.groupNetworkOperator.TabIndex = 68;
            this.groupNetworkOperator.TabStop = false;
            this.groupNetworkOperator.Text = "Network Operator";
            // 
            // radioLorvaNo
            // 
            this.radioLorvaNo.AutoSize = true;
            this.radioLorvaNo.Location = new System.Drawing.Point(75, 22);
            this.radioLorvaNo.Name = "radioLorvaNo";
            this.radioLorvaNo.Size = new System.Drawing.Size(31, 17);
            this.radioLorvaNo.TabIndex = 1;
            this.radioLorvaNo.Text = "3";
            this.radioLorvaNo.UseVisualStyleBackColor = true;
            this.radioLorvaNo.CheckedChanged += new System.EventHandler(this.radioLorvaNo_CheckedChanged);
            // 
            // radioSYSAZA
            // 
            this.radioSYSAZA.AutoSize = true;
            this.radioSYSAZA.Checked = true;
            this.radioSYSAZA.Location = new System.Drawing.Point(7, 22);
            this.radioSYSAZA.Name = "radioSYSAZA";
            this.radioSYSAZA.Size = new System.Drawing.Size(46, 17);
            this.radioSYSAZA.TabIndex = 0;
            this.radioSYSAZA.TabStop = true;
            this.radioSYSAZA.Text = "SYSAZA";
            this.radioSYSAZA.UseVisualStyleBackColor = true;
            this.radioSYSAZA.CheckedChanged += new System.EventHandler(this.radioSYSAZA_CheckedChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "csv";
            this.openFileDialog.Filter = "CSV files|*.csv";
            this.openFileDialog.Multiselect = true;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(9, 219);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(60, 13);
            this.labelProgress.TabIndex = 69;
            this.labelProgress.Text = "Progress...";
            // 
            // groupBoxSimCardType
            // 
            this.groupBoxSimCardType.Controls.Add(this.radioSmartwatch);
            this.groupBoxSimCardType.Controls.Add(this.radioESim);
            this.groupBoxSimCardType.Controls.Add(this.radioNormal);
            this.groupBoxSimCardType.Location = new System.Drawing.Point(12, 72);
            this.groupBoxSimCardType.Name = "groupBoxSimCardType";
            this.groupBoxSimCardType.Size = new System.Drawing.Size(240, 54);
            this.groupBoxSimCardType.TabIndex = 69;
            this.groupBoxSimCardType.TabStop = false;
            this.groupBoxSimCardType.Text = "Sim Card Type";
            // 
            // radioESim
            // 
            this.radioESim.AutoSize = true;
            this.radioESim.Location = new System.Drawing.Point(75, 22);
            this.radioESim.Name = "radioESim";
            this.radioESim.Size = new System.Drawing.Size(49, 17);
            this.radioESim.TabIndex = 1;
            this.radioESim.Text = "ESim";
            this.radioESim.UseVisualStyleBackColor = true;
            // 
            // radioNormal
            // 
            this.radioNormal.AutoSize = true;
            this.radioNormal.Checked = true;
            this.radioNormal.Location = new System.Drawing.Point(7, 22);
            this.radioNormal.Name = "radioNormal";
            this.radioNormal.Size = new System.Drawing.Size(62, 17);
            this.radioNormal.TabIndex = 0;
            this.radioNormal.TabStop = true;
            this.radioNormal.Text = "Normal";
            this.radioNormal.UseVisualStyleBackColor = true;
            // 
            // radioSmartwatch
            // 
            this.radioSmartwatch.AutoSize = true;
            this.radioSmartwatch.Location = new System.Drawing.Point(131, 22);
            this.radioSmartwatch.Name = "radioSmartwatch";
            this.radioSmartwatch.Size = new System.Drawing.Size(85, 17);
            this.radioSmartwatch.TabIndex = 2;
            this.radioSmartwatch.TabStop = true;
            this.radioSmartwatch.Text = "Smartwatch";
            this.radioSmartwatch.UseVisualStyleBackColor = true;
            // 
            // frmImportSIM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(291, 247);
            this.Controls.Add(this.groupBoxSimCardType);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.groupNetworkOperator);
            this.Controls.Add(this.buttonChooseFiles);
            this.Name = "frmImportSIM";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmImportSIM";
            this.Load += new System.EventHandler(this.frmImportSIM_Load);
            this.Shown += new System.EventHandler(this.frmImportSIM_Shown);
            this.Controls.SetChildIndex(this.buttonChooseFiles, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.groupNetworkOperator, 0);
            this.Controls.SetChildIndex(this.labelProgress, 0);
            this.Controls.SetChildIndex(this.groupBoxSimCardType, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonChooseFiles)).EndInit();
            this.groupNetworkOperator.ResumeLayout(false);
            this.groupNetworkOperator.PerformLayout();
            this.groupBoxSimCardType.ResumeLayout(false);
            this.groupBoxSimCardType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Telerik.WinControls.UI.RadButton buttonChooseFiles;
        private System.Windows.Forms.GroupBox groupNetworkOperator;
        private System.Windows.Forms.RadioButton radioLorvaNo;
        private System.Windows.Forms.RadioButton radioSYSAZA;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.GroupBox groupBoxSimCardType;
        private System.Windows.Forms.RadioButton radioESim;
        private System.Windows.Forms.RadioButton radioNormal;
        private System.Windows.Forms.RadioButton radioSmartwatch;
    }
}
