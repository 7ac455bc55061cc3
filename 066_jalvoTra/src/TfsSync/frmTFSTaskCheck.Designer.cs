using Telerik.WinControls.UI;

namespace jalvoTra.TfsSync
{
    partial class frmTFSTaskCheck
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTFSTaskCheck));
            radLabel1 = new RadLabel();
            radLabel2 = new RadLabel();
            radLabel3 = new RadLabel();
            radLabel4 = new RadLabel();
            radLabel5 = new RadLabel();
            radSeparator1 = new RadSeparator();
            radLabel6 = new RadLabel();
            radLabel7 = new RadLabel();
            radLabel8 = new RadLabel();
            radButton1 = new RadButton();
            radListView1 = new RadListView();
            ((System.ComponentModel.ISupportInitialize)radLabel1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLabel2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLabel3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLabel4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLabel5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radSeparator1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLabel6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLabel7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radLabel8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radButton1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)radListView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // radLabel1
            // 
            radLabel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            radLabel1.Location = new System.Drawing.Point(40, 30);
            radLabel1.Name = "radLabel1";
            radLabel1.Size = new System.Drawing.Size(47, 25);
            radLabel1.TabIndex = 0;
            radLabel1.Text = "Title: ";
            // 
            // radLabel2
            // 
            radLabel2.AutoSize = false;
            radLabel2.Font = new System.Drawing.Font("Segoe UI", 12F);
            radLabel2.Location = new System.Drawing.Point(240, 30);
            radLabel2.Name = "radLabel2";
            radLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            radLabel2.Size = new System.Drawing.Size(532, 54);
            radLabel2.TabIndex = 1;
            radLabel2.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            // 
            // radLabel3
            // 
            radLabel3.Font = new System.Drawing.Font("Segoe UI", 12F);
            radLabel3.Location = new System.Drawing.Point(40, 90);
            radLabel3.Name = "radLabel3";
            radLabel3.Size = new System.Drawing.Size(61, 25);
            radLabel3.TabIndex = 1;
            radLabel3.Text = "Status: ";
            // 
            // radLabel4
            // 
            radLabel4.Font = new System.Drawing.Font("Segoe UI", 12F);
            radLabel4.Location = new System.Drawing.Point(40, 150);
            radLabel4.Name = "radLabel4";
            radLabel4.Size = new System.Drawing.Size(141, 25);
            radLabel4.TabIndex = 1;
            radLabel4.Text = "Remaining Hours: ";
            // 
            // radLabel5
            // 
            radLabel5.Font = new System.Drawing.Font("Segoe UI", 12F);
            radLabel5.Location = new System.Drawing.Point(40, 210);
            radLabel5.Name = "radLabel5";
            radLabel5.Size = new System.Drawing.Size(95, 25);
            radLabel5.TabIndex = 1;
            radLabel5.Text = "Worked by: ";
            // 
            // radSeparator1
            // 
            radSeparator1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            radSeparator1.Location = new System.Drawing.Point(0, 247);
            radSeparator1.Name = "radSeparator1";
            // 
            // 
            // 
            radSeparator1.RootElement.AccessibilityDescription = "radSeparator1";
            radSeparator1.Size = new System.Drawing.Size(800, 10);
            radSeparator1.TabIndex = 2;
            // 
            // radLabel6
            // 
            radLabel6.Font = new System.Drawing.Font("Segoe UI", 12F);
            radLabel6.Location = new System.Drawing.Point(240, 150);
            radLabel6.Name = "radLabel6";
            radLabel6.Size = new System.Drawing.Size(2, 2);
            radLabel6.TabIndex = 2;
            // 
            // radLabel7
            // 
            radLabel7.Font = new System.Drawing.Font("Segoe UI", 12F);
            radLabel7.Location = new System.Drawing.Point(240, 90);
            radLabel7.Name = "radLabel7";
            radLabel7.Size = new System.Drawing.Size(2, 2);
            radLabel7.TabIndex = 2;
            // 
            // radLabel8
            // 
            radLabel8.Font = new System.Drawing.Font("Segoe UI", 12F);
            radLabel8.Location = new System.Drawing.Point(240, 210);
            radLabel8.Name = "radLabel8";
            radLabel8.Size = new System.Drawing.Size(2, 2);
            radLabel8.TabIndex = 2;
            // 
            // radButton1
            // 
            radButton1.Font = new System.Drawing.Font("Segoe UI", 12F);
            radButton1.Location = new System.Drawing.Point(682, 530);
            radButton1.Name = "radButton1";
            // 
            // 
            // 
            radButton1.RootElement.AccessibilityDescription = "radButton1";
            radButton1.Size = new System.Drawing.Size(90, 24);
            radButton1.TabIndex = 3;
            radButton1.Text = "Ok";
            radButton1.Click += radButton1_Click;
            // 
            // radListView1
            // 
            radListView1.Location = new System.Drawing.Point(12, 263);
            radListView1.Name = "radListView1";
            radListView1.Size = new System.Drawing.Size(760, 256);
            radListView1.TabIndex = 4;
            radListView1.ColumnCreating += radListView1_ColumnCreating;
            // 
            // frmTFSTaskCheck
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(784, 561);
            Controls.Add(radListView1);
            Controls.Add(radButton1);
            Controls.Add(radLabel8);
            Controls.Add(radLabel6);
            Controls.Add(radLabel7);
            Controls.Add(radSeparator1);
            Controls.Add(radLabel5);
            Controls.Add(radLabel4);
            Controls.Add(radLabel3);
            Controls.Add(radLabel2);
            Controls.Add(radLabel1);
            Font = new System.Drawing.Font("Segoe UI", 8.25F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmTFSTaskCheck";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "TFS Task Check";
            Load += FrmTFSTaskCheck_Load;
            ((System.ComponentModel.ISupportInitialize)radLabel1).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLabel2).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLabel3).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLabel4).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLabel5).EndInit();
            ((System.ComponentModel.ISupportInitialize)radSeparator1).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLabel6).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLabel7).EndInit();
            ((System.ComponentModel.ISupportInitialize)radLabel8).EndInit();
            ((System.ComponentModel.ISupportInitialize)radButton1).EndInit();
            ((System.ComponentModel.ISupportInitialize)radListView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private RadLabel radLabel1;
        private RadLabel radLabel2;
        private RadLabel radLabel3;
        private RadLabel radLabel4;
        private RadLabel radLabel5;
        private RadSeparator radSeparator1;
        private RadLabel radLabel6;
        private RadLabel radLabel7;
        private RadLabel radLabel8;
        private RadButton radButton1;
        private RadListView radListView1;
    }
}
