namespace jalvoTra
{
    partial class frmWhitelabelSMSQuotaSetup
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
            this.txtQuota = new Telerik.WinControls.UI.RadTextBoxControl();
            this.lblQuotaTitle = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.txtCreated = new Telerik.WinControls.UI.RadTextBoxControl();
            this.txtCreatedUser = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.txtLastEdit = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.txtLastEditUser = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuota)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblQuotaTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreatedUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastEditUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // txtQuota
            // 
            this.txtQuota.Location = new System.Drawing.Point(12, 40);
            this.txtQuota.Multiline = true;
            this.txtQuota.Name = "txtQuota";
            this.txtQuota.Size = new System.Drawing.Size(180, 25);
            this.txtQuota.TabIndex = 76;
            this.txtQuota.TextChanged += new System.EventHandler(this.txtQuota_TextChanged);
            // 
            // lblQuotaTitle
            // 
            this.lblQuotaTitle.Location = new System.Drawing.Point(12, 16);
            this.lblQuotaTitle.Name = "lblQuotaTitle";
            this.lblQuotaTitle.Size = new System.Drawing.Size(176, 18);
            this.lblQuotaTitle.TabIndex = 77;
            this.lblQuotaTitle.Text = "Default Daily Quota for whitelabel";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(12, 71);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(45, 18);
            this.radLabel1.TabIndex = 78;
            this.radLabel1.Text = "Created";
            // 
            // txtCreated
            // 
            this.txtCreated.IsReadOnly = true;
            this.txtCreated.Location = new System.Drawing.Point(12, 95);
            this.txtCreated.Multiline = true;
            this.txtCreated.Name = "txtCreated";
            this.txtCreated.Size = new System.Drawing.Size(180, 25);
            this.txtCreated.TabIndex = 79;
            // 
            // txtCreatedUser
            // 
            this.txtCreatedUser.IsReadOnly = true;
            this.txtCreatedUser.Location = new System.Drawing.Point(12, 150);
            this.txtCreatedUser.Multiline = true;
            this.txtCreatedUser.Name = "txtCreatedUser";
            this.txtCreatedUser.Size = new System.Drawing.Size(180, 25);
            this.txtCreatedUser.TabIndex = 81;
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(12, 126);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(71, 18);
            this.radLabel2.TabIndex = 80;
            this.radLabel2.Text = "Created User";
            // 
            // txtLastEdit
            // 
            this.txtLastEdit.IsReadOnly = true;
            this.txtLastEdit.Location = new System.Drawing.Point(12, 205);
            this.txtLastEdit.Multiline = true;
            this.txtLastEdit.Name = "txtLastEdit";
            this.txtLastEdit.Size = new System.Drawing.Size(180, 25);
            this.txtLastEdit.TabIndex = 83;
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(12, 181);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(48, 18);
            this.radLabel3.TabIndex = 82;
            this.radLabel3.Text = "Last Edit";
            // 
            // txtLastEditUser
            // 
            this.txtLastEditUser.IsReadOnly = true;
            this.txtLastEditUser.Location = new System.Drawing.Point(12, 260);
            this.txtLastEditUser.Multiline = true;
            this.txtLastEditUser.Name = "txtLastEditUser";
            this.txtLastEditUser.Size = new System.Drawing.Size(180, 25);
            this.txtLastEditUser.TabIndex = 85;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(12, 236);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(74, 18);
            this.radLabel4.TabIndex = 84;
            this.radLabel4.Text = "Last Edit User";
            // 
            // frmWhitelabelSMSQuotaSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.txtLastEditUser);
            this.Controls.Add(this.radLabel4);
            this.Controls.Add(this.txtLastEdit);
            this.Controls.Add(this.radLabel3);
            this.Controls.Add(this.txtCreatedUser);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.txtCreated);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.lblQuotaTitle);
            this.Controls.Add(this.txtQuota);
            this.Name = "frmWhitelabelSMSQuotaSetup";
            this.Text = "frmWhitelabelSMSQuotaSetup";
            this.Load += new System.EventHandler(this.frmWhitelabelSMSQuotaSetup_Load);
            this.Controls.SetChildIndex(this.txtQuota, 0);
            this.Controls.SetChildIndex(this.lblQuotaTitle, 0);
            this.Controls.SetChildIndex(this.radLabel1, 0);
            this.Controls.SetChildIndex(this.txtCreated, 0);
            this.Controls.SetChildIndex(this.radLabel2, 0);
            this.Controls.SetChildIndex(this.txtCreatedUser, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.radLabel3, 0);
            this.Controls.SetChildIndex(this.txtLastEdit, 0);
            this.Controls.SetChildIndex(this.radLabel4, 0);
            this.Controls.SetChildIndex(this.txtLastEditUser, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuota)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblQuotaTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreatedUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastEditUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadTextBoxControl txtQuota;
        private Telerik.WinControls.UI.RadLabel lblQuotaTitle;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadTextBoxControl txtCreated;
        private Telerik.WinControls.UI.RadTextBoxControl txtCreatedUser;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBoxControl txtLastEdit;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBoxControl txtLastEditUser;
        private Telerik.WinControls.UI.RadLabel radLabel4;
    }
}
