/*
 * Shows a dialog for adding a new pool: a name, an admin email, a start date, a price, and flags
 * for sending notifications and including all mobiles. The caller reads the public controls after
 * the dialog returns OK. The OK handler first checks any email that was entered. It then closes
 * the dialog only if a name is given, and also an email when notifications are on.
 */
using System.ComponentModel;
using Telerik.WinControls;

namespace jalvano
{
    public class frmPoolsAddNew : Telerik.WinControls.UI.RadForm
    {
        private Telerik.WinControls.UI.RadButton radButtonCancel;
        private Telerik.WinControls.UI.RadButton radButtonOK;
        public Telerik.WinControls.UI.RadTextBox rtbName;
        private Telerik.WinControls.UI.RadLabel rlName;
        private Telerik.WinControls.UI.RadLabel rlPrice;
        public Telerik.WinControls.UI.RadSpinEditor rsePrice;
        private Telerik.WinControls.UI.RadLabel rlAdminEmail;
        public Telerik.WinControls.UI.RadCheckBox rcbSendNotifications;
        public Telerik.WinControls.UI.RadTextBox rtbAdminEmail;
        public System.Windows.Forms.ToolTip toolTip1;
        public Telerik.WinControls.UI.RadCheckBox rcbIncludeAllMobiles;
        private Telerik.WinControls.UI.RadLabel rlStartDate;
        public System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.ComponentModel.IContainer components = null;

        public frmPoolsAddNew()
        {
            InitializeComponent();

            // The start date defaults to the current local date and time each time the form is
            // built.
            dtpStartDate.Value = System.DateTime.Now;
        }

        #region Events
        private void radButtonOK_Click(object sender, System.EventArgs e)
        {
            // An empty email skips the check, so the email is optional unless notifications are
            // checked.
            if (rtbAdminEmail.Text != "")
            {
                if (!jalvoTra.Helper.IsValidEmail(new[] { rtbAdminEmail.Text }))
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Invalid Email address!"), Translations.Translation.GetTranslation("Invalid Pool Data"), System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);

                    // Returning here leaves DialogResult unset, so the form stays open for
                    // correction.
                    return;
                }
            }

            // Example: name "A" with notifications checked and no email fails both branches, so
            // the form stays open without any message. Name "A" with notifications off passes. An
            // empty name never passes.
            if ((rtbName.Text != "" && rcbSendNotifications.Checked && rtbAdminEmail.Text != "") ||
                (rtbName.Text != "" && !rcbSendNotifications.Checked))
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void radButtonCancel_Click(object sender, System.EventArgs e)
        {
            // This button's DialogResult is not set in the designer, so the handler sets Cancel
            // here.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radButtonCancel = new Telerik.WinControls.UI.RadButton();
            this.radButtonOK = new Telerik.WinControls.UI.RadButton();
            this.rtbName = new Telerik.WinControls.UI.RadTextBox();
            this.rlName = new Telerik.WinControls.UI.RadLabel();
            this.rlPrice = new Telerik.WinControls.UI.RadLabel();
            this.rsePrice = new Telerik.WinControls.UI.RadSpinEditor();
            this.rcbSendNotifications = new Telerik.WinControls.UI.RadCheckBox();
            this.rtbAdminEmail = new Telerik.WinControls.UI.RadTextBox();
            this.rlAdminEmail = new Telerik.WinControls.UI.RadLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.rcbIncludeAllMobiles = new Telerik.WinControls.UI.RadCheckBox();
            this.rlStartDate = new Telerik.WinControls.UI.RadLabel();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rsePrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbSendNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbAdminEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlAdminEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbIncludeAllMobiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radButtonCancel
            // 
            this.radButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radButtonCancel.Location = new System.Drawing.Point(215, 214);
            this.radButtonCancel.Name = "radButtonCancel";
            this.radButtonCancel.Size = new System.Drawing.Size(62, 24);
            this.radButtonCancel.TabIndex = 5;
            this.radButtonCancel.Text = "Cancel";
            this.radButtonCancel.Click += new System.EventHandler(this.radButtonCancel_Click);
            // 
            // radButtonOK
            // 
            this.radButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.radButtonOK.Location = new System.Drawing.Point(147, 214);
            this.radButtonOK.Name = "radButtonOK";
            this.radButtonOK.Size = new System.Drawing.Size(62, 24);
            this.radButtonOK.TabIndex = 4;
            this.radButtonOK.Text = "OK";
            this.radButtonOK.Click += new System.EventHandler(this.radButtonOK_Click);
            // 
            // rtbName
            // 
            this.rtbName.Location = new System.Drawing.Point(12, 30);
            this.rtbName.Name = "rtbName";
            this.rtbName.Size = new System.Drawing.Size(246, 20);
            this.rtbName.TabIndex = 0;
            // 
            // rlName
            // 
            this.rlName.Location = new System.Drawing.Point(12, 12);
            this.rlName.Name = "rlName";
            this.rlName.Size = new System.Drawing.Size(36, 18);
            this.rlName.TabIndex = 11;
            this.rlName.Text = "Name";
            // 
            // rlPrice
            // 
            this.rlPrice.Location = new System.Drawing.Point(12, 143);
            this.rlPrice.Name = "rlPrice";
            this.rlPrice.Size = new System.Drawing.Size(30, 18);
            this.rlPrice.TabIndex = 13;
            this.rlPrice.Text = "Price";
            // 
            // rsePrice
            // 
            this.rsePrice.DecimalPlaces = 2;
            this.rsePrice.Location = new System.Drawing.Point(12, 161);
            this.rsePrice.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.rsePrice.Name = "rsePrice";
            this.rsePrice.Size = new System.Drawing.Size(115, 20);
            this.rsePrice.TabIndex = 2;
            this.rsePrice.TabStop = false;
            // 
            // rcbSendNotifications
            // 
            this.rcbSendNotifications.Location = new System.Drawing.Point(146, 161);
            this.rcbSendNotifications.Name = "rcbSendNotifications";
            this.rcbSendNotifications.Size = new System.Drawing.Size(112, 18);
            this.rcbSendNotifications.TabIndex = 3;
            this.rcbSendNotifications.Text = "Send Notifications";
            // 
            // rtbAdminEmail
            // 
            this.rtbAdminEmail.Location = new System.Drawing.Point(12, 73);
            this.rtbAdminEmail.Name = "rtbAdminEmail";
            this.rtbAdminEmail.Size = new System.Drawing.Size(246, 20);
            this.rtbAdminEmail.TabIndex = 1;
            // 
            // rlAdminEmail
            // 
            this.rlAdminEmail.Location = new System.Drawing.Point(12, 56);
            this.rlAdminEmail.Name = "rlAdminEmail";
            this.rlAdminEmail.Size = new System.Drawing.Size(104, 18);
            this.rlAdminEmail.TabIndex = 27;
            this.rlAdminEmail.Text = "Administrator Email";
            // 
            // rcbIncludeAllMobiles
            // 
            this.rcbIncludeAllMobiles.Location = new System.Drawing.Point(147, 185);
            this.rcbIncludeAllMobiles.Name = "rcbIncludeAllMobiles";
            this.rcbIncludeAllMobiles.Size = new System.Drawing.Size(115, 18);
            this.rcbIncludeAllMobiles.TabIndex = 28;
            this.rcbIncludeAllMobiles.Text = "Include All Mobiles";
            // 
            // rlStartDate
            // 
            this.rlStartDate.Location = new System.Drawing.Point(12, 99);
            this.rlStartDate.Name = "rlStartDate";
            this.rlStartDate.Size = new System.Drawing.Size(56, 18);
            this.rlStartDate.TabIndex = 34;
            this.rlStartDate.Text = "Start Date";
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(12, 117);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(246, 20);
            this.dtpStartDate.TabIndex = 33;
            // 
            // frmPoolsAddNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(285, 250);
            this.Controls.Add(this.rlStartDate);
            this.Controls.Add(this.dtpStartDate);
            this.Controls.Add(this.rcbIncludeAllMobiles);
            this.Controls.Add(this.rcbSendNotifications);
            this.Controls.Add(this.rtbAdminEmail);
            this.Controls.Add(this.rlAdminEmail);
            this.Controls.Add(this.rsePrice);
            this.Controls.Add(this.rlPrice);
            this.Controls.Add(this.rtbName);
            this.Controls.Add(this.rlName);
            this.Controls.Add(this.radButtonCancel);
            this.Controls.Add(this.radButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmPoolsAddNew";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add new pool";
            this.ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)(this.radButtonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButtonOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rsePrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbSendNotifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbAdminEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlAdminEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbIncludeAllMobiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
