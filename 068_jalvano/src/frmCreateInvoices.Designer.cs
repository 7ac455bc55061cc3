namespace jalvano
{
    partial class frmCreateInvoices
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.rTxtInvoiceTitle = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rTxtInvoiceText1 = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rTxtInvoiceText2 = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rCmbCompany = new elbeLix.RadCompanyCombo();
            this.rDdlEconomicSystem = new elbeLix.iRadDropDownList();
            this.rChkAllCompanies = new Telerik.WinControls.UI.RadCheckBox();
            this.rDtpPeriodStart = new System.Windows.Forms.DateTimePicker();
            this.rChkCommissionUsage = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkFixnetCDR = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkMobileCDR = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkSipExtensions = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkDDI = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkFax = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkFinancials = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkDravilor = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkSMSGateway = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkTurboTracker = new Telerik.WinControls.UI.RadCheckBox();
            this.rGbxPrepaid = new Telerik.WinControls.UI.RadGroupBox();
            this.rChkCommissionFixed = new Telerik.WinControls.UI.RadCheckBox();
            this.rChbPrepaid = new Telerik.WinControls.UI.RadCheckBox();
            this.rSpeNumberOfMonths = new Telerik.WinControls.UI.RadSpinEditor();
            this.rLblNofMonths = new Telerik.WinControls.UI.RadLabel();
            this.rBtnExecute = new Telerik.WinControls.UI.RadButton();
            this.rLblPeriod = new Telerik.WinControls.UI.RadLabel();
            this.rGbxPostpaid = new Telerik.WinControls.UI.RadGroupBox();
            this.rChbPostpaid = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkDeveloperMobileCDR = new Telerik.WinControls.UI.RadCheckBox();
            this.rDdlBatchType = new elbeLix.iRadDropDownList();
            this.rLblHeading = new Telerik.WinControls.UI.RadLabel();
            this.rLblTextLine1 = new Telerik.WinControls.UI.RadLabel();
            this.rLblTextLine2 = new Telerik.WinControls.UI.RadLabel();
            this.rTxtPeriodTitle = new Telerik.WinControls.UI.RadTextBoxControl();
            this.rLblPeriodTitle = new Telerik.WinControls.UI.RadLabel();
            this.rChkZenranixData = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTxtInvoiceTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTxtInvoiceText1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTxtInvoiceText2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCmbCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rDdlEconomicSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkAllCompanies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkCommissionUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFixnetCDR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkMobileCDR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSipExtensions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDDI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFinancials)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDravilor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSMSGateway)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkTurboTracker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rGbxPrepaid)).BeginInit();
            this.rGbxPrepaid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rChkCommissionFixed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbPrepaid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rSpeNumberOfMonths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblNofMonths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rBtnExecute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rGbxPostpaid)).BeginInit();
            this.rGbxPostpaid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rChbPostpaid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDeveloperMobileCDR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rDdlBatchType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblHeading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblTextLine1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblTextLine2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTxtPeriodTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblPeriodTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkZenranixData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // rTxtInvoiceTitle
            // 
            this.rTxtInvoiceTitle.Location = new System.Drawing.Point(239, 128);
            this.rTxtInvoiceTitle.Multiline = true;
            this.rTxtInvoiceTitle.Name = "rTxtInvoiceTitle";
            this.rTxtInvoiceTitle.Size = new System.Drawing.Size(180, 76);
            this.rTxtInvoiceTitle.TabIndex = 64;
            this.rTxtInvoiceTitle.Text = "Dette er en test æøå \r\nLinje 2\r\nLinje 3";
            // 
            // rTxtInvoiceText1
            // 
            this.rTxtInvoiceText1.Location = new System.Drawing.Point(239, 234);
            this.rTxtInvoiceText1.Multiline = true;
            this.rTxtInvoiceText1.Name = "rTxtInvoiceText1";
            this.rTxtInvoiceText1.Size = new System.Drawing.Size(180, 68);
            this.rTxtInvoiceText1.TabIndex = 65;
            // 
            // rTxtInvoiceText2
            // 
            this.rTxtInvoiceText2.Location = new System.Drawing.Point(239, 330);
            this.rTxtInvoiceText2.Multiline = true;
            this.rTxtInvoiceText2.Name = "rTxtInvoiceText2";
            this.rTxtInvoiceText2.Size = new System.Drawing.Size(180, 60);
            this.rTxtInvoiceText2.TabIndex = 66;
            // 
            // rCmbCompany
            // 
            this.rCmbCompany.AllowResizeDropDown = true;
            this.rCmbCompany.ControlSize = new System.Drawing.Size(1, 1);
            this.rCmbCompany.DropDownControl = null;
            this.rCmbCompany.DropSize = new System.Drawing.Size(310, 350);
            this.rCmbCompany.EnableMouseWheel = false;
            this.rCmbCompany.Location = new System.Drawing.Point(239, 37);
            this.rCmbCompany.MinimumSize = new System.Drawing.Size(45, 20);
            this.rCmbCompany.Name = "rCmbCompany";
            this.rCmbCompany.SelectedItem = null;
            this.rCmbCompany.Size = new System.Drawing.Size(180, 20);
            this.rCmbCompany.TabIndex = 62;
            this.rCmbCompany.Text = "Choose Company";
            // 
            // rDdlEconomicSystem
            // 
            this.rDdlEconomicSystem.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.rDdlEconomicSystem.EnableMouseWheel = false;
            this.rDdlEconomicSystem.Location = new System.Drawing.Point(239, 76);
            this.rDdlEconomicSystem.MinimumSize = new System.Drawing.Size(45, 20);
            this.rDdlEconomicSystem.Name = "rDdlEconomicSystem";
            this.rDdlEconomicSystem.Size = new System.Drawing.Size(180, 20);
            this.rDdlEconomicSystem.TabIndex = 63;
            this.rDdlEconomicSystem.Text = "zalmenix";
            // 
            // rChkAllCompanies
            // 
            this.rChkAllCompanies.Location = new System.Drawing.Point(239, 13);
            this.rChkAllCompanies.Name = "rChkAllCompanies";
            this.rChkAllCompanies.Size = new System.Drawing.Size(131, 18);
            this.rChkAllCompanies.TabIndex = 61;
            this.rChkAllCompanies.Text = "Include All Companies";
            this.rChkAllCompanies.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rChkAllCompanies_ToggleStateChanged);
            // 
            // rDtpPeriodStart
            // 
            this.rDtpPeriodStart.Location = new System.Drawing.Point(56, 76);
            this.rDtpPeriodStart.Name = "rDtpPeriodStart";
            this.rDtpPeriodStart.Size = new System.Drawing.Size(140, 20);
            this.rDtpPeriodStart.TabIndex = 24;
            this.rDtpPeriodStart.ValueChanged += new System.EventHandler(this.rDtpPeriodStart_ValueChanged);
            // 
            // rChkCommissionUsage
            // 
            this.rChkCommissionUsage.Location = new System.Drawing.Point(9, 21);
            this.rChkCommissionUsage.Name = "rChkCommissionUsage";
            this.rChkCommissionUsage.Size = new System.Drawing.Size(164, 18);
            this.rChkCommissionUsage.TabIndex = 41;
            this.rChkCommissionUsage.Text = "Commission (Fixnet+Mobile)";
            // 
            // rChkFixnetCDR
            // 
            this.rChkFixnetCDR.Location = new System.Drawing.Point(9, 69);
            this.rChkFixnetCDR.Name = "rChkFixnetCDR";
            this.rChkFixnetCDR.Size = new System.Drawing.Size(84, 18);
            this.rChkFixnetCDR.TabIndex = 43;
            this.rChkFixnetCDR.Text = "Fixnet Traffic";
            // 
            // rChkMobileCDR
            // 
            this.rChkMobileCDR.Location = new System.Drawing.Point(9, 45);
            this.rChkMobileCDR.Name = "rChkMobileCDR";
            this.rChkMobileCDR.Size = new System.Drawing.Size(89, 18);
            this.rChkMobileCDR.TabIndex = 42;
            this.rChkMobileCDR.Text = "Mobile Traffic";
            // 
            // rChkSipExtensions
            // 
            this.rChkSipExtensions.Location = new System.Drawing.Point(9, 45);
            this.rChkSipExtensions.Name = "rChkSipExtensions";
            this.rChkSipExtensions.Size = new System.Drawing.Size(91, 18);
            this.rChkSipExtensions.TabIndex = 32;
            this.rChkSipExtensions.Text = "Sip Extensions";
            // 
            // rChkDDI
            // 
            this.rChkDDI.Location = new System.Drawing.Point(9, 69);
            this.rChkDDI.Name = "rChkDDI";
            this.rChkDDI.Size = new System.Drawing.Size(113, 18);
            this.rChkDDI.TabIndex = 33;
            this.rChkDDI.Text = "Direct Dail In (DDI)";
            // 
            // rChkFax
            // 
            this.rChkFax.Location = new System.Drawing.Point(9, 92);
            this.rChkFax.Name = "rChkFax";
            this.rChkFax.Size = new System.Drawing.Size(37, 18);
            this.rChkFax.TabIndex = 34;
            this.rChkFax.Text = "Fax";
            // 
            // rChkFinancials
            // 
            this.rChkFinancials.Location = new System.Drawing.Point(9, 116);
            this.rChkFinancials.Name = "rChkFinancials";
            this.rChkFinancials.Size = new System.Drawing.Size(68, 18);
            this.rChkFinancials.TabIndex = 35;
            this.rChkFinancials.Text = "Financials";
            // 
            // rChkDravilor
            // 
            this.rChkDravilor.Location = new System.Drawing.Point(9, 140);
            this.rChkDravilor.Name = "rChkDravilor";
            this.rChkDravilor.Size = new System.Drawing.Size(60, 18);
            this.rChkDravilor.TabIndex = 36;
            this.rChkDravilor.Text = "Full rate";
            // 
            // rChkSMSGateway
            // 
            this.rChkSMSGateway.Location = new System.Drawing.Point(9, 93);
            this.rChkSMSGateway.Name = "rChkSMSGateway";
            this.rChkSMSGateway.Size = new System.Drawing.Size(88, 18);
            this.rChkSMSGateway.TabIndex = 44;
            this.rChkSMSGateway.Text = "SMS Gateway";
            // 
            // rChkTurboTracker
            // 
            this.rChkTurboTracker.Location = new System.Drawing.Point(9, 164);
            this.rChkTurboTracker.Name = "rChkTurboTracker";
            this.rChkTurboTracker.Size = new System.Drawing.Size(89, 18);
            this.rChkTurboTracker.TabIndex = 37;
            this.rChkTurboTracker.Text = "Turbo Tracker";
            // 
            // rGbxPrepaid
            // 
            this.rGbxPrepaid.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.rGbxPrepaid.Controls.Add(this.rChkCommissionFixed);
            this.rGbxPrepaid.Controls.Add(this.rChbPrepaid);
            this.rGbxPrepaid.Controls.Add(this.rChkTurboTracker);
            this.rGbxPrepaid.Controls.Add(this.rChkSipExtensions);
            this.rGbxPrepaid.Controls.Add(this.rChkDravilor);
            this.rGbxPrepaid.Controls.Add(this.rChkDDI);
            this.rGbxPrepaid.Controls.Add(this.rChkFinancials);
            this.rGbxPrepaid.Controls.Add(this.rChkFax);
            this.rGbxPrepaid.HeaderMargin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.rGbxPrepaid.HeaderText = "Prepaid Services to include";
            this.rGbxPrepaid.Location = new System.Drawing.Point(12, 142);
            this.rGbxPrepaid.Name = "rGbxPrepaid";
            this.rGbxPrepaid.Size = new System.Drawing.Size(197, 198);
            this.rGbxPrepaid.TabIndex = 30;
            this.rGbxPrepaid.Text = "Prepaid Services to include";
            // 
            // rChkCommissionFixed
            // 
            this.rChkCommissionFixed.Location = new System.Drawing.Point(9, 21);
            this.rChkCommissionFixed.Name = "rChkCommissionFixed";
            this.rChkCommissionFixed.Size = new System.Drawing.Size(125, 18);
            this.rChkCommissionFixed.TabIndex = 31;
            this.rChkCommissionFixed.Text = "Commission Services";
            // 
            // rChbPrepaid
            // 
            this.rChbPrepaid.Location = new System.Drawing.Point(4, 0);
            this.rChbPrepaid.Name = "rChbPrepaid";
            this.rChbPrepaid.Size = new System.Drawing.Size(15, 15);
            this.rChbPrepaid.TabIndex = 37;
            this.rChbPrepaid.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rChbPrepaid_ToggleStateChanged);
            // 
            // rSpeNumberOfMonths
            // 
            this.rSpeNumberOfMonths.Location = new System.Drawing.Point(145, 108);
            this.rSpeNumberOfMonths.Name = "rSpeNumberOfMonths";
            this.rSpeNumberOfMonths.NullableValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.rSpeNumberOfMonths.Size = new System.Drawing.Size(51, 20);
            this.rSpeNumberOfMonths.TabIndex = 26;
            this.rSpeNumberOfMonths.TabStop = false;
            this.rSpeNumberOfMonths.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // rLblNofMonths
            // 
            this.rLblNofMonths.Location = new System.Drawing.Point(12, 109);
            this.rLblNofMonths.Name = "rLblNofMonths";
            this.rLblNofMonths.Size = new System.Drawing.Size(102, 18);
            this.rLblNofMonths.TabIndex = 25;
            this.rLblNofMonths.Text = "Number of Months";
            // 
            // rBtnExecute
            // 
            this.rBtnExecute.Location = new System.Drawing.Point(239, 463);
            this.rBtnExecute.Name = "rBtnExecute";
            this.rBtnExecute.Size = new System.Drawing.Size(180, 52);
            this.rBtnExecute.TabIndex = 67;
            this.rBtnExecute.Text = "Execute Batch";
            this.rBtnExecute.Click += new System.EventHandler(this.rBtnExecute_Click);
            // 
            // rLblPeriod
            // 
            this.rLblPeriod.Location = new System.Drawing.Point(12, 76);
            this.rLblPeriod.Name = "rLblPeriod";
            this.rLblPeriod.Size = new System.Drawing.Size(38, 18);
            this.rLblPeriod.TabIndex = 23;
            this.rLblPeriod.Text = "Period";
            // 
            // rGbxPostpaid
            // 
            this.rGbxPostpaid.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.rGbxPostpaid.Controls.Add(this.rChkZenranixData);
            this.rGbxPostpaid.Controls.Add(this.rChbPostpaid);
            this.rGbxPostpaid.Controls.Add(this.rChkDeveloperMobileCDR);
            this.rGbxPostpaid.Controls.Add(this.rChkCommissionUsage);
            this.rGbxPostpaid.Controls.Add(this.rChkMobileCDR);
            this.rGbxPostpaid.Controls.Add(this.rChkSMSGateway);
            this.rGbxPostpaid.Controls.Add(this.rChkFixnetCDR);
            this.rGbxPostpaid.HeaderMargin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.rGbxPostpaid.HeaderText = "Postpaid Services to include";
            this.rGbxPostpaid.Location = new System.Drawing.Point(12, 346);
            this.rGbxPostpaid.Name = "rGbxPostpaid";
            this.rGbxPostpaid.Size = new System.Drawing.Size(197, 169);
            this.rGbxPostpaid.TabIndex = 40;
            this.rGbxPostpaid.Text = "Postpaid Services to include";
            // 
            // rChbPostpaid
            // 
            this.rChbPostpaid.Location = new System.Drawing.Point(4, 1);
            this.rChbPostpaid.Name = "rChbPostpaid";
            this.rChbPostpaid.Size = new System.Drawing.Size(15, 15);
            this.rChbPostpaid.TabIndex = 45;
            this.rChbPostpaid.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rChbPostpaid_ToggleStateChanged);
            // 
            // rChkDeveloperMobileCDR
            // 
            this.rChkDeveloperMobileCDR.Location = new System.Drawing.Point(9, 141);
            this.rChkDeveloperMobileCDR.Name = "rChkDeveloperMobileCDR";
            this.rChkDeveloperMobileCDR.Size = new System.Drawing.Size(143, 18);
            this.rChkDeveloperMobileCDR.TabIndex = 45;
            this.rChkDeveloperMobileCDR.Text = "Developer Mobile Traffic";
            this.rChkDeveloperMobileCDR.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rChkDeveloperMobileCDR_ToggleStateChanged);
            // 
            // rDdlBatchType
            // 
            this.rDdlBatchType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.rDdlBatchType.EnableMouseWheel = false;
            this.rDdlBatchType.Location = new System.Drawing.Point(16, 36);
            this.rDdlBatchType.MinimumSize = new System.Drawing.Size(45, 20);
            this.rDdlBatchType.Name = "rDdlBatchType";
            this.rDdlBatchType.Size = new System.Drawing.Size(180, 20);
            this.rDdlBatchType.TabIndex = 22;
            this.rDdlBatchType.Text = "Monthly";
            this.rDdlBatchType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.rDdlBatchType_SelectedIndexChanged);
            // 
            // rLblHeading
            // 
            this.rLblHeading.Location = new System.Drawing.Point(239, 109);
            this.rLblHeading.Name = "rLblHeading";
            this.rLblHeading.Size = new System.Drawing.Size(66, 18);
            this.rLblHeading.TabIndex = 68;
            this.rLblHeading.Text = "Invoice Title";
            // 
            // rLblTextLine1
            // 
            this.rLblTextLine1.Location = new System.Drawing.Point(239, 210);
            this.rLblTextLine1.Name = "rLblTextLine1";
            this.rLblTextLine1.Size = new System.Drawing.Size(98, 18);
            this.rLblTextLine1.TabIndex = 69;
            this.rLblTextLine1.Text = "Invoice Text Line 1";
            // 
            // rLblTextLine2
            // 
            this.rLblTextLine2.Location = new System.Drawing.Point(239, 306);
            this.rLblTextLine2.Name = "rLblTextLine2";
            this.rLblTextLine2.Size = new System.Drawing.Size(98, 18);
            this.rLblTextLine2.TabIndex = 70;
            this.rLblTextLine2.Text = "Invoice Text Line 2";
            // 
            // rTxtPeriodTitle
            // 
            this.rTxtPeriodTitle.Location = new System.Drawing.Point(239, 420);
            this.rTxtPeriodTitle.Multiline = true;
            this.rTxtPeriodTitle.Name = "rTxtPeriodTitle";
            this.rTxtPeriodTitle.Size = new System.Drawing.Size(180, 25);
            this.rTxtPeriodTitle.TabIndex = 75;
            // 
            // rLblPeriodTitle
            // 
            this.rLblPeriodTitle.Location = new System.Drawing.Point(239, 396);
            this.rLblPeriodTitle.Name = "rLblPeriodTitle";
            this.rLblPeriodTitle.Size = new System.Drawing.Size(63, 18);
            this.rLblPeriodTitle.TabIndex = 76;
            this.rLblPeriodTitle.Text = "Period Title";
            // 
            // rChkZenranixData
            // 
            this.rChkZenranixData.Location = new System.Drawing.Point(9, 117);
            this.rChkZenranixData.Name = "rChkZenranixData";
            this.rChkZenranixData.Size = new System.Drawing.Size(181, 18);
            this.rChkZenranixData.TabIndex = 46;
            this.rChkZenranixData.Text = "Zenranix Operator Traffic (demo)";
            this.rChkZenranixData.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rChkZenranixData_ToggleStateChanged);
            // 
            // frmCreateInvoices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(859, 534);
            this.Controls.Add(this.rLblPeriodTitle);
            this.Controls.Add(this.rTxtPeriodTitle);
            this.Controls.Add(this.rLblTextLine2);
            this.Controls.Add(this.rLblTextLine1);
            this.Controls.Add(this.rLblHeading);
            this.Controls.Add(this.rDdlBatchType);
            this.Controls.Add(this.rGbxPostpaid);
            this.Controls.Add(this.rLblPeriod);
            this.Controls.Add(this.rBtnExecute);
            this.Controls.Add(this.rLblNofMonths);
            this.Controls.Add(this.rSpeNumberOfMonths);
            this.Controls.Add(this.rGbxPrepaid);
            this.Controls.Add(this.rDtpPeriodStart);
            this.Controls.Add(this.rChkAllCompanies);
            this.Controls.Add(this.rDdlEconomicSystem);
            this.Controls.Add(this.rCmbCompany);
            this.Controls.Add(this.rTxtInvoiceText2);
            this.Controls.Add(this.rTxtInvoiceText1);
            this.Controls.Add(this.rTxtInvoiceTitle);
            this.Name = "frmCreateInvoices";
            this.Text = "frmCreateInvoices";
            this.Load += new System.EventHandler(this.frmCreateInvoices_Load);
            this.Shown += new System.EventHandler(this.frmCreateInvoices_Shown);
            this.Controls.SetChildIndex(this.rTxtInvoiceTitle, 0);
            this.Controls.SetChildIndex(this.rTxtInvoiceText1, 0);
            this.Controls.SetChildIndex(this.rTxtInvoiceText2, 0);
            this.Controls.SetChildIndex(this.rCmbCompany, 0);
            this.Controls.SetChildIndex(this.rDdlEconomicSystem, 0);
            this.Controls.SetChildIndex(this.rChkAllCompanies, 0);
            this.Controls.SetChildIndex(this.rDtpPeriodStart, 0);
            this.Controls.SetChildIndex(this.rGbxPrepaid, 0);
            this.Controls.SetChildIndex(this.rSpeNumberOfMonths, 0);
            this.Controls.SetChildIndex(this.rLblNofMonths, 0);
            this.Controls.SetChildIndex(this.rBtnExecute, 0);
            this.Controls.SetChildIndex(this.rLblPeriod, 0);
            this.Controls.SetChildIndex(this.rGbxPostpaid, 0);
            this.Controls.SetChildIndex(this.rDdlBatchType, 0);
            this.Controls.SetChildIndex(this.rLblHeading, 0);
            this.Controls.SetChildIndex(this.rLblTextLine1, 0);
            this.Controls.SetChildIndex(this.rLblTextLine2, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.rTxtPeriodTitle, 0);
            this.Controls.SetChildIndex(this.rLblPeriodTitle, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTxtInvoiceTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTxtInvoiceText1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTxtInvoiceText2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCmbCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rDdlEconomicSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkAllCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkCommissionUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFixnetCDR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkMobileCDR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSipExtensions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDDI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFinancials)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDravilor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSMSGateway)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkTurboTracker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rGbxPrepaid)).EndInit();
            this.rGbxPrepaid.ResumeLayout(false);
            this.rGbxPrepaid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rChkCommissionFixed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbPrepaid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rSpeNumberOfMonths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblNofMonths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rBtnExecute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rGbxPostpaid)).EndInit();
            this.rGbxPostpaid.ResumeLayout(false);
            this.rGbxPostpaid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rChbPostpaid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDeveloperMobileCDR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rDdlBatchType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblHeading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblTextLine1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblTextLine2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rTxtPeriodTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblPeriodTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkZenranixData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadTextBoxControl rTxtInvoiceTitle;
        private Telerik.WinControls.UI.RadTextBoxControl rTxtInvoiceText1;
        private Telerik.WinControls.UI.RadTextBoxControl rTxtInvoiceText2;
        private elbeLix.RadCompanyCombo rCmbCompany;
        private elbeLix.iRadDropDownList rDdlEconomicSystem;
        private Telerik.WinControls.UI.RadCheckBox rChkAllCompanies;
        private System.Windows.Forms.DateTimePicker rDtpPeriodStart;
        private Telerik.WinControls.UI.RadCheckBox rChkCommissionUsage;
        private Telerik.WinControls.UI.RadCheckBox rChkFixnetCDR;
        private Telerik.WinControls.UI.RadCheckBox rChkMobileCDR;
        private Telerik.WinControls.UI.RadCheckBox rChkSipExtensions;
        private Telerik.WinControls.UI.RadCheckBox rChkDDI;
        private Telerik.WinControls.UI.RadCheckBox rChkFax;
        private Telerik.WinControls.UI.RadCheckBox rChkFinancials;
        private Telerik.WinControls.UI.RadCheckBox rChkDravilor;
        private Telerik.WinControls.UI.RadCheckBox rChkSMSGateway;
        private Telerik.WinControls.UI.RadCheckBox rChkTurboTracker;
        private Telerik.WinControls.UI.RadGroupBox rGbxPrepaid;
        private Telerik.WinControls.UI.RadSpinEditor rSpeNumberOfMonths;
        private Telerik.WinControls.UI.RadLabel rLblNofMonths;
        private Telerik.WinControls.UI.RadButton rBtnExecute;
        private Telerik.WinControls.UI.RadLabel rLblPeriod;
        private Telerik.WinControls.UI.RadGroupBox rGbxPostpaid;
        private elbeLix.iRadDropDownList rDdlBatchType;
        private Telerik.WinControls.UI.RadLabel rLblHeading;
        private Telerik.WinControls.UI.RadLabel rLblTextLine1;
        private Telerik.WinControls.UI.RadLabel rLblTextLine2;
        private Telerik.WinControls.UI.RadCheckBox rChbPrepaid;
        private Telerik.WinControls.UI.RadCheckBox rChbPostpaid;
        private Telerik.WinControls.UI.RadCheckBox rChkCommissionFixed;
        private Telerik.WinControls.UI.RadTextBoxControl rTxtPeriodTitle;
        private Telerik.WinControls.UI.RadLabel rLblPeriodTitle;
        private Telerik.WinControls.UI.RadCheckBox rChkDeveloperMobileCDR;
        private Telerik.WinControls.UI.RadCheckBox rChkZenranixData;
    }
}
