namespace jalvoTra
{
    partial class frmSelectDate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectDate));
            this.rdtpDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.lblText = new Telerik.WinControls.UI.RadLabel();
            this.rbtnOK = new Telerik.WinControls.UI.RadButton();
            this.rbtnCancel = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.rdtpDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // rdtpDate
            // 
            this.rdtpDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdtpDate.Location = new System.Drawing.Point(29, 37);
            this.rdtpDate.Name = "rdtpDate";
            this.rdtpDate.Size = new System.Drawing.Size(160, 20);
            this.rdtpDate.TabIndex = 0;
            this.rdtpDate.TabStop = false;
            this.rdtpDate.Text = "13. januar 2015";
            this.rdtpDate.Value = new System.DateTime(2015, 1, 13, 9, 25, 42, 768);
            // 
            // lblText
            // 
            this.lblText.Location = new System.Drawing.Point(12, 12);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(27, 18);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "Text";
            // 
            // rbtnOK
            // 
            this.rbtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtnOK.Location = new System.Drawing.Point(74, 74);
            this.rbtnOK.Name = "rbtnOK";
            this.rbtnOK.Size = new System.Drawing.Size(62, 24);
            this.rbtnOK.TabIndex = 0;
            this.rbtnOK.Text = "&OK";
            this.rbtnOK.Click += new System.EventHandler(this.rbtnOK_Click);
            // 
            // rbtnCancel
            // 
            this.rbtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtnCancel.Location = new System.Drawing.Point(142, 74);
            this.rbtnCancel.Name = "rbtnCancel";
            this.rbtnCancel.Size = new System.Drawing.Size(62, 24);
            this.rbtnCancel.TabIndex = 2;
            this.rbtnCancel.Text = "&Cancel";
            this.rbtnCancel.Click += new System.EventHandler(this.rbtnCancel_Click);
            // 
            // frmSelectDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(216, 110);
            this.Controls.Add(this.rbtnCancel);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.rbtnOK);
            this.Controls.Add(this.rdtpDate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectDate";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select date";
            this.ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)(this.rdtpDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
