namespace jalvoTra
{
    partial class CompanyDetails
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtAccountNumber = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.txtServerName = new Telerik.WinControls.UI.RadTextBox();
            this.cmbCompanyInformation = new elbeLix.RadCompanyCombo();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.txtCompanyAddress = new Telerik.WinControls.UI.RadTextBox();
            this.txtCompanyComment = new Telerik.WinControls.UI.RadTextBox();
            this.txtCompanyEmail = new Telerik.WinControls.UI.RadTextBox();
            this.txtCompanyPhone = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.txtCompanyContactPerson = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.lblCompanyInformation = new Telerik.WinControls.UI.RadLabel();
            this.radScrollablePanel1 = new Telerik.WinControls.UI.RadScrollablePanel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.txtCVR = new Telerik.WinControls.UI.RadTextBox();
            this.pnlAdditionalPhones = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccountNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCompanyInformation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyPhone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyContactPerson)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCompanyInformation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radScrollablePanel1)).BeginInit();
            this.radScrollablePanel1.PanelContainer.SuspendLayout();
            this.radScrollablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCVR)).BeginInit();
            this.SuspendLayout();
            // 
            // txtAccountNumber
            // 
            this.txtAccountNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAccountNumber.AutoSize = false;
            this.txtAccountNumber.Location = new System.Drawing.Point(3, 177);
            this.txtAccountNumber.Name = "txtAccountNumber";
            this.txtAccountNumber.NullText = "Account Number...";
            this.txtAccountNumber.ReadOnly = true;
            this.txtAccountNumber.Size = new System.Drawing.Size(182, 20);
            this.txtAccountNumber.TabIndex = 152;
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(3, 156);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(92, 18);
            this.radLabel7.TabIndex = 151;
            this.radLabel7.Text = "Account Number";
            // 
            // txtServerName
            // 
            this.txtServerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServerName.AutoSize = false;
            this.txtServerName.Location = new System.Drawing.Point(3, 409);
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.NullText = "Server Name...";
            this.txtServerName.ReadOnly = true;
            this.txtServerName.Size = new System.Drawing.Size(182, 20);
            this.txtServerName.TabIndex = 147;
            // 
            // cmbCompanyInformation
            // 
            this.cmbCompanyInformation.AllowResizeDropDown = true;
            this.cmbCompanyInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbCompanyInformation.ControlSize = new System.Drawing.Size(1, 1);
            this.cmbCompanyInformation.DropDownControl = null;
            this.cmbCompanyInformation.DropSize = new System.Drawing.Size(310, 350);
            this.cmbCompanyInformation.Location = new System.Drawing.Point(3, 40);
            this.cmbCompanyInformation.Name = "cmbCompanyInformation";
            this.cmbCompanyInformation.SelectedItem = null;
            this.cmbCompanyInformation.SelectedValue = null;
            this.cmbCompanyInformation.Size = new System.Drawing.Size(182, 20);
            this.cmbCompanyInformation.TabIndex = 150;
            this.cmbCompanyInformation.Text = null;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(3, 297);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(46, 18);
            this.radLabel4.TabIndex = 138;
            this.radLabel4.Text = "Address";
            // 
            // txtCompanyAddress
            // 
            this.txtCompanyAddress.AcceptsReturn = true;
            this.txtCompanyAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompanyAddress.AutoSize = false;
            this.txtCompanyAddress.Location = new System.Drawing.Point(3, 318);
            this.txtCompanyAddress.Multiline = true;
            this.txtCompanyAddress.Name = "txtCompanyAddress";
            this.txtCompanyAddress.NullText = "Address...";
            this.txtCompanyAddress.ReadOnly = true;
            this.txtCompanyAddress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCompanyAddress.Size = new System.Drawing.Size(182, 64);
            this.txtCompanyAddress.TabIndex = 144;
            // 
            // txtCompanyComment
            // 
            this.txtCompanyComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompanyComment.AutoSize = false;
            this.txtCompanyComment.Location = new System.Drawing.Point(3, 456);
            this.txtCompanyComment.Multiline = true;
            this.txtCompanyComment.Name = "txtCompanyComment";
            this.txtCompanyComment.NullText = "Comment...";
            this.txtCompanyComment.ReadOnly = true;
            this.txtCompanyComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCompanyComment.Size = new System.Drawing.Size(182, 118);
            this.txtCompanyComment.TabIndex = 145;
            // 
            // txtCompanyEmail
            // 
            this.txtCompanyEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompanyEmail.AutoSize = false;
            this.txtCompanyEmail.Location = new System.Drawing.Point(3, 224);
            this.txtCompanyEmail.Name = "txtCompanyEmail";
            this.txtCompanyEmail.NullText = "Email...";
            this.txtCompanyEmail.ReadOnly = true;
            this.txtCompanyEmail.Size = new System.Drawing.Size(182, 20);
            this.txtCompanyEmail.TabIndex = 146;
            // 
            // txtCompanyPhone
            // 
            this.txtCompanyPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompanyPhone.AutoSize = false;
            this.txtCompanyPhone.Location = new System.Drawing.Point(3, 271);
            this.txtCompanyPhone.Name = "txtCompanyPhone";
            this.txtCompanyPhone.NullText = "Phone...";
            this.txtCompanyPhone.ReadOnly = true;
            this.txtCompanyPhone.Size = new System.Drawing.Size(182, 20);
            this.txtCompanyPhone.TabIndex = 148;
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(3, 435);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(56, 18);
            this.radLabel5.TabIndex = 139;
            this.radLabel5.Text = "Comment";
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(3, 388);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(70, 18);
            this.radLabel6.TabIndex = 140;
            this.radLabel6.Text = "Server Name";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(3, 201);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(33, 18);
            this.radLabel3.TabIndex = 141;
            this.radLabel3.Text = "Email";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(3, 250);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(38, 18);
            this.radLabel2.TabIndex = 142;
            this.radLabel2.Text = "Phone";
            // 
            // txtCompanyContactPerson
            // 
            this.txtCompanyContactPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompanyContactPerson.AutoSize = false;
            this.txtCompanyContactPerson.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtCompanyContactPerson.Location = new System.Drawing.Point(3, 130);
            this.txtCompanyContactPerson.Name = "txtCompanyContactPerson";
            this.txtCompanyContactPerson.NullText = "Contact Person...";
            this.txtCompanyContactPerson.ReadOnly = true;
            this.txtCompanyContactPerson.Size = new System.Drawing.Size(182, 20);
            this.txtCompanyContactPerson.TabIndex = 149;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(3, 109);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(82, 18);
            this.radLabel1.TabIndex = 143;
            this.radLabel1.Text = "Contact Person";
            // 
            // lblCompanyInformation
            // 
            this.lblCompanyInformation.AutoSize = false;
            this.lblCompanyInformation.Location = new System.Drawing.Point(3, 3);
            this.lblCompanyInformation.Name = "lblCompanyInformation";
            this.lblCompanyInformation.Size = new System.Drawing.Size(182, 34);
            this.lblCompanyInformation.TabIndex = 137;
            this.lblCompanyInformation.Text = "Company";
            this.lblCompanyInformation.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // radScrollablePanel1
            // 
            this.radScrollablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radScrollablePanel1.HorizontalScrollBarState = Telerik.WinControls.UI.ScrollState.AlwaysHide;
            this.radScrollablePanel1.Location = new System.Drawing.Point(0, 0);
            this.radScrollablePanel1.Name = "radScrollablePanel1";
            // 
            // radScrollablePanel1.PanelContainer
            // 
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel8);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.txtCVR);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.pnlAdditionalPhones);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.lblCompanyInformation);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.txtAccountNumber);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel1);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel7);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.txtCompanyContactPerson);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.txtServerName);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel2);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.cmbCompanyInformation);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel3);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel4);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel6);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.txtCompanyAddress);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radLabel5);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.txtCompanyComment);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.txtCompanyPhone);
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.txtCompanyEmail);
            this.radScrollablePanel1.PanelContainer.Size = new System.Drawing.Size(198, 646);
            this.radScrollablePanel1.Size = new System.Drawing.Size(200, 648);
            this.radScrollablePanel1.TabIndex = 153;
            this.radScrollablePanel1.Text = "radScrollablePanel1";
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(3, 66);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(52, 18);
            this.radLabel8.TabIndex = 154;
            this.radLabel8.Text = "CVR/CPR";
            // 
            // txtCVR
            // 
            this.txtCVR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCVR.AutoSize = false;
            this.txtCVR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.txtCVR.Location = new System.Drawing.Point(3, 87);
            this.txtCVR.Name = "txtCVR";
            this.txtCVR.NullText = "CVR/CPR...";
            this.txtCVR.ReadOnly = true;
            this.txtCVR.Size = new System.Drawing.Size(182, 20);
            this.txtCVR.TabIndex = 155;
            // 
            // pnlAdditionalPhones
            // 
            this.pnlAdditionalPhones.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAdditionalPhones.AutoSize = true;
            this.pnlAdditionalPhones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 193F));
            this.pnlAdditionalPhones.Location = new System.Drawing.Point(0, 589);
            this.pnlAdditionalPhones.Name = "pnlAdditionalPhones";
            this.pnlAdditionalPhones.Size = new System.Drawing.Size(193, 0);
            this.pnlAdditionalPhones.TabIndex = 153;
            // 
            // CompanyDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radScrollablePanel1);
            this.Name = "CompanyDetails";
            this.Size = new System.Drawing.Size(200, 648);
            ((System.ComponentModel.ISupportInitialize)(this.txtAccountNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCompanyInformation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyPhone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyContactPerson)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCompanyInformation)).EndInit();
            this.radScrollablePanel1.PanelContainer.ResumeLayout(false);
            this.radScrollablePanel1.PanelContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radScrollablePanel1)).EndInit();
            this.radScrollablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCVR)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private elbeLix.RadCompanyCombo cmbCompanyInformation;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadTextBox txtCompanyAddress;
        private Telerik.WinControls.UI.RadTextBox txtCompanyComment;
        private Telerik.WinControls.UI.RadTextBox txtCompanyEmail;
        private Telerik.WinControls.UI.RadTextBox txtServerName;
        private Telerik.WinControls.UI.RadTextBox txtCompanyPhone;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBox txtCompanyContactPerson;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel lblCompanyInformation;
        private Telerik.WinControls.UI.RadTextBox txtAccountNumber;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadScrollablePanel radScrollablePanel1;
        private System.Windows.Forms.TableLayoutPanel pnlAdditionalPhones;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadTextBox txtCVR;
    }
}
