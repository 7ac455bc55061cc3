namespace jalvano
{
    partial class frmUpdateTables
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdateTables));
            this.buttonCancel = new Telerik.WinControls.UI.RadButton();
            this.buttonOkay = new Telerik.WinControls.UI.RadButton();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.stateComboBox = new System.Windows.Forms.ComboBox();
            this.stateCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.stateLabel = new Telerik.WinControls.UI.RadLabel();
            this.chkSetStartDate = new Telerik.WinControls.UI.RadCheckBox();
            this.chkSetCustomer = new Telerik.WinControls.UI.RadCheckBox();
            this.chkSetInvoiceCompany = new Telerik.WinControls.UI.RadCheckBox();
            this.chkSetClosedDate = new Telerik.WinControls.UI.RadCheckBox();
            this.cbCustomer = new elbeLix.RadCompanyCombo();
            this.label1 = new System.Windows.Forms.Label();
            this.chkListedNumber = new Telerik.WinControls.UI.RadCheckBox();
            this.chkNoShow = new Telerik.WinControls.UI.RadCheckBox();
            this.labelInvoiceCompany = new Telerik.WinControls.UI.RadLabel();
            this.cbInvoiceCompany = new elbeLix.RadCompanyCombo();
            this.labelStartDate = new Telerik.WinControls.UI.RadLabel();
            this.radStartDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.labelClosed = new Telerik.WinControls.UI.RadLabel();
            this.dtpCloseDate = new Telerik.WinControls.UI.RadDateTimePicker();
            this.lblRowcount = new Telerik.WinControls.UI.RadLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOkay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetCustomer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetInvoiceCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetClosedDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkListedNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelInvoiceCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInvoiceCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelClosed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpCloseDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRowcount)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(297, 4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(62, 24);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOkay
            // 
            this.buttonOkay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOkay.Enabled = false;
            this.buttonOkay.Location = new System.Drawing.Point(229, 4);
            this.buttonOkay.Name = "buttonOkay";
            this.buttonOkay.Size = new System.Drawing.Size(62, 24);
            this.buttonOkay.TabIndex = 5;
            this.buttonOkay.Text = "OK";
            this.buttonOkay.Click += new System.EventHandler(this.buttonOkay_Click);
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.stateComboBox);
            this.radGroupBox1.Controls.Add(this.stateCheckBox);
            this.radGroupBox1.Controls.Add(this.stateLabel);
            this.radGroupBox1.Controls.Add(this.chkSetStartDate);
            this.radGroupBox1.Controls.Add(this.chkSetCustomer);
            this.radGroupBox1.Controls.Add(this.chkSetInvoiceCompany);
            this.radGroupBox1.Controls.Add(this.chkSetClosedDate);
            this.radGroupBox1.Controls.Add(this.cbCustomer);
            this.radGroupBox1.Controls.Add(this.label1);
            this.radGroupBox1.Controls.Add(this.chkListedNumber);
            this.radGroupBox1.Controls.Add(this.chkNoShow);
            this.radGroupBox1.Controls.Add(this.labelInvoiceCompany);
            this.radGroupBox1.Controls.Add(this.cbInvoiceCompany);
            this.radGroupBox1.Controls.Add(this.labelStartDate);
            this.radGroupBox1.Controls.Add(this.radStartDate);
            this.radGroupBox1.Controls.Add(this.labelClosed);
            this.radGroupBox1.Controls.Add(this.dtpCloseDate);
            this.radGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGroupBox1.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBox1.HeaderText = "";
            this.radGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(365, 259);
            this.radGroupBox1.TabIndex = 43;
            // 
            // stateComboBox
            // 
            this.stateComboBox.FormattingEnabled = true;
            this.stateComboBox.Location = new System.Drawing.Point(13, 137);
            this.stateComboBox.Name = "stateComboBox";
            this.stateComboBox.Size = new System.Drawing.Size(313, 21);
            this.stateComboBox.TabIndex = 73;
            this.stateComboBox.Visible = false;
            this.stateComboBox.SelectedValueChanged += new System.EventHandler(this.stateComboBox_SelectedValueChanged);
            // 
            // stateCheckBox
            // 
            this.stateCheckBox.Location = new System.Drawing.Point(334, 137);
            this.stateCheckBox.Name = "stateCheckBox";
            this.stateCheckBox.Size = new System.Drawing.Size(15, 15);
            this.stateCheckBox.TabIndex = 72;
            this.stateCheckBox.Visible = false;
            // 
            // stateLabel
            // 
            this.stateLabel.Location = new System.Drawing.Point(10, 113);
            this.stateLabel.Name = "stateLabel";
            this.stateLabel.Size = new System.Drawing.Size(32, 18);
            this.stateLabel.TabIndex = 70;
            this.stateLabel.Text = "State";
            this.stateLabel.Visible = false;
            // 
            // chkSetStartDate
            // 
            this.chkSetStartDate.Location = new System.Drawing.Point(157, 199);
            this.chkSetStartDate.Name = "chkSetStartDate";
            this.chkSetStartDate.Size = new System.Drawing.Size(15, 15);
            this.chkSetStartDate.TabIndex = 65;
            // 
            // chkSetCustomer
            // 
            this.chkSetCustomer.Enabled = false;
            this.chkSetCustomer.Location = new System.Drawing.Point(334, 34);
            this.chkSetCustomer.Name = "chkSetCustomer";
            this.chkSetCustomer.Size = new System.Drawing.Size(15, 15);
            this.chkSetCustomer.TabIndex = 66;
            // 
            // chkSetInvoiceCompany
            // 
            this.chkSetInvoiceCompany.Location = new System.Drawing.Point(334, 89);
            this.chkSetInvoiceCompany.Name = "chkSetInvoiceCompany";
            this.chkSetInvoiceCompany.Size = new System.Drawing.Size(15, 15);
            this.chkSetInvoiceCompany.TabIndex = 65;
            // 
            // chkSetClosedDate
            // 
            this.chkSetClosedDate.Location = new System.Drawing.Point(335, 198);
            this.chkSetClosedDate.Name = "chkSetClosedDate";
            this.chkSetClosedDate.Size = new System.Drawing.Size(15, 15);
            this.chkSetClosedDate.TabIndex = 64;
            // 
            // cbCustomer
            // 
            this.cbCustomer.AllowResizeDropDown = true;
            this.cbCustomer.ControlSize = new System.Drawing.Size(1, 1);
            this.cbCustomer.DropDownControl = null;
            this.cbCustomer.DropSize = new System.Drawing.Size(310, 350);
            this.cbCustomer.Enabled = false;
            this.cbCustomer.Location = new System.Drawing.Point(10, 30);
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.SelectedItem = null;
            this.cbCustomer.SelectedValue = null;
            this.cbCustomer.Size = new System.Drawing.Size(316, 24);
            this.cbCustomer.TabIndex = 69;
            this.cbCustomer.Text = "Customer";
            this.cbCustomer.SelectedValueChanged += new elbeLix.OldNewEventHandler<object>(this.cbCustomer_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 68;
            this.label1.Text = "Customer";
            // 
            // chkListedNumber
            // 
            this.chkListedNumber.AccessibleDescription = "";
            this.chkListedNumber.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.chkListedNumber.IsThreeState = true;
            this.chkListedNumber.Location = new System.Drawing.Point(13, 225);
            this.chkListedNumber.Name = "chkListedNumber";
            this.chkListedNumber.Size = new System.Drawing.Size(91, 18);
            this.chkListedNumber.TabIndex = 64;
            this.chkListedNumber.Text = "ListedNumber";
            this.chkListedNumber.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Indeterminate;
            this.chkListedNumber.Visible = false;
            // 
            // chkNoShow
            // 
            this.chkNoShow.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.chkNoShow.IsThreeState = true;
            this.chkNoShow.Location = new System.Drawing.Point(186, 225);
            this.chkNoShow.Name = "chkNoShow";
            this.chkNoShow.Size = new System.Drawing.Size(66, 18);
            this.chkNoShow.TabIndex = 63;
            this.chkNoShow.Text = "No Show";
            this.chkNoShow.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Indeterminate;
            // 
            // labelInvoiceCompany
            // 
            this.labelInvoiceCompany.Location = new System.Drawing.Point(10, 60);
            this.labelInvoiceCompany.Name = "labelInvoiceCompany";
            this.labelInvoiceCompany.Size = new System.Drawing.Size(92, 18);
            this.labelInvoiceCompany.TabIndex = 62;
            this.labelInvoiceCompany.Text = "Invoice Company";
            // 
            // cbInvoiceCompany
            // 
            this.cbInvoiceCompany.AllowResizeDropDown = true;
            this.cbInvoiceCompany.ControlSize = new System.Drawing.Size(1, 1);
            this.cbInvoiceCompany.DropDownControl = null;
            this.cbInvoiceCompany.DropSize = new System.Drawing.Size(310, 350);
            this.cbInvoiceCompany.Enabled = false;
            this.cbInvoiceCompany.Location = new System.Drawing.Point(11, 83);
            this.cbInvoiceCompany.Name = "cbInvoiceCompany";
            this.cbInvoiceCompany.SelectedItem = null;
            this.cbInvoiceCompany.SelectedValue = null;
            this.cbInvoiceCompany.Size = new System.Drawing.Size(315, 24);
            this.cbInvoiceCompany.TabIndex = 61;
            this.cbInvoiceCompany.Text = "Invoice Company";
            this.cbInvoiceCompany.SelectedValueChanged += new elbeLix.OldNewEventHandler<object>(this.cbInvoiceCompany_SelectedValueChanged);
            // 
            // labelStartDate
            // 
            this.labelStartDate.Location = new System.Drawing.Point(11, 172);
            this.labelStartDate.Name = "labelStartDate";
            this.labelStartDate.Size = new System.Drawing.Size(53, 18);
            this.labelStartDate.TabIndex = 59;
            this.labelStartDate.Text = "StartDate";
            // 
            // radStartDate
            // 
            this.radStartDate.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.radStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.radStartDate.Location = new System.Drawing.Point(12, 196);
            this.radStartDate.Name = "radStartDate";
            this.radStartDate.Size = new System.Drawing.Size(140, 20);
            this.radStartDate.TabIndex = 58;
            this.radStartDate.TabStop = false;
            this.radStartDate.Text = "10.04.2014 13:04:04";
            this.radStartDate.Value = new System.DateTime(2014, 4, 10, 13, 4, 4, 478);
            this.radStartDate.ValueChanged += new System.EventHandler(this.radStartDate_ValueChanged);
            // 
            // labelClosed
            // 
            this.labelClosed.Location = new System.Drawing.Point(186, 172);
            this.labelClosed.Name = "labelClosed";
            this.labelClosed.Size = new System.Drawing.Size(40, 18);
            this.labelClosed.TabIndex = 57;
            this.labelClosed.Text = "Closed";
            // 
            // dtpCloseDate
            // 
            this.dtpCloseDate.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dtpCloseDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCloseDate.Location = new System.Drawing.Point(186, 196);
            this.dtpCloseDate.Name = "dtpCloseDate";
            this.dtpCloseDate.Size = new System.Drawing.Size(140, 20);
            this.dtpCloseDate.TabIndex = 53;
            this.dtpCloseDate.TabStop = false;
            this.dtpCloseDate.Text = "10.04.2014 13:04:04";
            this.dtpCloseDate.Value = new System.DateTime(2014, 4, 10, 13, 4, 4, 478);
            this.dtpCloseDate.ValueChanged += new System.EventHandler(this.dtpCloseDate_ValueChanged);
            // 
            // lblRowcount
            // 
            this.lblRowcount.Location = new System.Drawing.Point(6, 7);
            this.lblRowcount.Name = "lblRowcount";
            this.lblRowcount.Size = new System.Drawing.Size(68, 18);
            this.lblRowcount.TabIndex = 60;
            this.lblRowcount.Text = "lblRowcount";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.lblRowcount);
            this.panel1.Controls.Add(this.buttonOkay);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 259);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(365, 33);
            this.panel1.TabIndex = 61;
            // 
            // frmUpdateTables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(365, 292);
            this.Controls.Add(this.radGroupBox1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateTables";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmUpdateTables";
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.frmUpdateTables_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.radGroupBox1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOkay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stateCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetCustomer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetInvoiceCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetClosedDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkListedNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelInvoiceCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInvoiceCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelClosed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpCloseDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRowcount)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadButton buttonCancel;
        private Telerik.WinControls.UI.RadButton buttonOkay;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        internal Telerik.WinControls.UI.RadLabel labelInvoiceCompany;
        private elbeLix.RadCompanyCombo cbInvoiceCompany;
        private Telerik.WinControls.UI.RadLabel lblRowcount;
        internal Telerik.WinControls.UI.RadLabel labelStartDate;
        private Telerik.WinControls.UI.RadDateTimePicker radStartDate;
        internal Telerik.WinControls.UI.RadLabel labelClosed;
        private Telerik.WinControls.UI.RadDateTimePicker dtpCloseDate;
        private Telerik.WinControls.UI.RadCheckBox chkNoShow;
        private System.Windows.Forms.Panel panel1;
        private Telerik.WinControls.UI.RadCheckBox chkListedNumber;
        private elbeLix.RadCompanyCombo cbCustomer;
        private System.Windows.Forms.Label label1;
        private Telerik.WinControls.UI.RadCheckBox chkSetInvoiceCompany;
        private Telerik.WinControls.UI.RadCheckBox chkSetClosedDate;
        private Telerik.WinControls.UI.RadCheckBox chkSetCustomer;
        private Telerik.WinControls.UI.RadCheckBox chkSetStartDate;
        private Telerik.WinControls.UI.RadCheckBox stateCheckBox;
        private Telerik.WinControls.UI.RadLabel stateLabel;
        private System.Windows.Forms.ComboBox stateComboBox;
    }
}
