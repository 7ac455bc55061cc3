namespace jalvoTra
{
    partial class frmOneTimeDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOneTimeDialog));
            this.dialogMessage = new Telerik.WinControls.UI.RadLabel();
            this.dontRemindUserAgain = new Telerik.WinControls.UI.RadCheckBox();
            this.okayButton = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.dialogMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dontRemindUserAgain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okayButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // dialogMessage
            // 
            this.dialogMessage.AutoSize = false;
            this.dialogMessage.Location = new System.Drawing.Point(12, 12);
            this.dialogMessage.Name = "dialogMessage";
            this.dialogMessage.Size = new System.Drawing.Size(265, 93);
            this.dialogMessage.TabIndex = 0;
            this.dialogMessage.Text = "radLabel1";
            // 
            // dontRemindUserAgain
            // 
            this.dontRemindUserAgain.Location = new System.Drawing.Point(12, 114);
            this.dontRemindUserAgain.Name = "dontRemindUserAgain";
            this.dontRemindUserAgain.Size = new System.Drawing.Size(91, 18);
            this.dontRemindUserAgain.TabIndex = 1;
            this.dontRemindUserAgain.Text = "radCheckBox1";
            // 
            // okayButton
            // 
            this.okayButton.Location = new System.Drawing.Point(186, 111);
            this.okayButton.Name = "okayButton";
            this.okayButton.Size = new System.Drawing.Size(91, 24);
            this.okayButton.TabIndex = 2;
            this.okayButton.Text = "radButton1";
            // 
            // frmOneTimeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(289, 147);
            this.Controls.Add(this.dontRemindUserAgain);
            this.Controls.Add(this.okayButton);
            this.Controls.Add(this.dialogMessage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmOneTimeDialog";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "OneTimeDialog";
            ((System.ComponentModel.ISupportInitialize)(this.dialogMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dontRemindUserAgain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okayButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadLabel dialogMessage;
        private Telerik.WinControls.UI.RadCheckBox dontRemindUserAgain;
        private Telerik.WinControls.UI.RadButton okayButton;
    }
}
