using Telerik.WinControls.UI;
using elbeLix;

namespace jalvoTra
{
    partial class frmCreateContractInvoices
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
            this.components = new System.ComponentModel.Container();
            this.rCmbCompany = new RadCompanyCombo();
            this.rChkAllCompanies = new Telerik.WinControls.UI.RadCheckBox();
            this.rBtnExecute = new Telerik.WinControls.UI.RadButton();
            this.rLblPeriod = new Telerik.WinControls.UI.RadLabel();
            this.rGbxSubscription = new Telerik.WinControls.UI.RadGroupBox();
            this.rChkSMSGateway = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkMobile = new Telerik.WinControls.UI.RadCheckBox();
            this.rChbSubscriptions = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkTurboTracker = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkSipExtensions = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkDravilor = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkDDI = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkFinancials = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkFax = new Telerik.WinControls.UI.RadCheckBox();
            this.rChkSoftwareLicenses = new Telerik.WinControls.UI.RadCheckBox();
            this.rChbContract = new Telerik.WinControls.UI.RadCheckBox();
            this.rChbUsage = new Telerik.WinControls.UI.RadCheckBox();
            this.rChbSplitUsage = new Telerik.WinControls.UI.RadCheckBox();
            this.logGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.currentRunProgressBar = new Telerik.WinControls.UI.RadProgressBar();
            this.currentRunLbl = new System.Windows.Forms.Label();
            this.overallProgressLbl = new System.Windows.Forms.Label();
            this.allRunsProgressBar = new Telerik.WinControls.UI.RadProgressBar();
            this.historyLogDatePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            this.countdownLbl = new Telerik.WinControls.UI.RadLabel();
            this.detailedRatingLogList = new System.Windows.Forms.DataGridView();
            this.ratingLogsList = new System.Windows.Forms.DataGridView();
            this.companyLogsLabel = new Telerik.WinControls.UI.RadLabel();
            this.ratingLogsLabel = new Telerik.WinControls.UI.RadLabel();
            this.logUpdateNowBtn = new Telerik.WinControls.UI.RadButton();
            this.updateAutomaticallyCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.showOnlyFailedChb = new Telerik.WinControls.UI.RadCheckBox();
            this.logsPeriodLabel = new Telerik.WinControls.UI.RadLabel();
            this.refreshLogTimer = new System.Windows.Forms.Timer(this.components);
            this.rDtpPeriodStart = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radDateTimePickerSubscriptionTo = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radDateTimePickerSubscriptionFrom = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radCheckBoxNewContracts = new Telerik.WinControls.UI.RadCheckBox();
            this.radCheckBoxDontIncludeNewCorrections = new Telerik.WinControls.UI.RadCheckBox();
            this.radChkSelectedCompany = new Telerik.WinControls.UI.RadCheckBox();
            this.radCmbInvoiceGroups = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radDtpUsageTo = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radDtpUsageFrom = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radDtpContractsTo = new Telerik.WinControls.UI.RadDateTimePicker();
            this.radDtpContractsFrom = new Telerik.WinControls.UI.RadDateTimePicker();
            this.rLblUsageMonths = new Telerik.WinControls.UI.RadLabel();
            this.rLblContractMonths = new Telerik.WinControls.UI.RadLabel();
            this.cmpLbl = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCmbCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkAllCompanies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rBtnExecute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rGbxSubscription)).BeginInit();
            this.rGbxSubscription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSMSGateway)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbSubscriptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkTurboTracker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSipExtensions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDravilor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDDI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFinancials)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSoftwareLicenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbContract)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbSplitUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logGroupBox)).BeginInit();
            this.logGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.currentRunProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allRunsProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyLogDatePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.countdownLbl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailedRatingLogList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ratingLogsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyLogsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ratingLogsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logUpdateNowBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updateAutomaticallyCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showOnlyFailedChb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logsPeriodLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rDtpPeriodStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDateTimePickerSubscriptionTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDateTimePickerSubscriptionFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxNewContracts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxDontIncludeNewCorrections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChkSelectedCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCmbInvoiceGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDtpUsageTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDtpUsageFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDtpContractsTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDtpContractsFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblUsageMonths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblContractMonths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmpLbl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // rCmbCompany
            // 
            this.rCmbCompany.AllowResizeDropDown = true;
            this.rCmbCompany.ControlSize = new System.Drawing.Size(1, 1);
            this.rCmbCompany.DropDownControl = null;
            this.rCmbCompany.DropSize = new System.Drawing.Size(310, 350);
            this.rCmbCompany.EnableMouseWheel = false;
            this.rCmbCompany.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rCmbCompany.Location = new System.Drawing.Point(65, 85);
            this.rCmbCompany.MinimumSize = new System.Drawing.Size(45, 20);
            this.rCmbCompany.Name = "rCmbCompany";
            this.rCmbCompany.SelectedItem = null;
            this.rCmbCompany.Size = new System.Drawing.Size(207, 20);
            this.rCmbCompany.TabIndex = 2;
            this.rCmbCompany.Text = "Choose Company";
            // 
            // rChkAllCompanies
            // 
            this.rChkAllCompanies.Location = new System.Drawing.Point(5, 23);
            this.rChkAllCompanies.Name = "rChkAllCompanies";
            this.rChkAllCompanies.Size = new System.Drawing.Size(131, 18);
            this.rChkAllCompanies.TabIndex = 1;
            this.rChkAllCompanies.Text = "Include All Companies";
            this.rChkAllCompanies.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rChkAllCompanies_ToggleStateChanged);
            // 
            // rBtnExecute
            // 
            this.rBtnExecute.Location = new System.Drawing.Point(7, 634);
            this.rBtnExecute.Name = "rBtnExecute";
            this.rBtnExecute.Size = new System.Drawing.Size(263, 46);
            this.rBtnExecute.TabIndex = 5;
            this.rBtnExecute.Text = "Execute Batch";
            this.rBtnExecute.Click += new System.EventHandler(this.rBtnExecute_Click);
            // 
            // rLblPeriod
            // 
            this.rLblPeriod.Location = new System.Drawing.Point(5, 110);
            this.rLblPeriod.Name = "rLblPeriod";
            this.rLblPeriod.Size = new System.Drawing.Size(38, 18);
            this.rLblPeriod.TabIndex = 23;
            this.rLblPeriod.Text = "Period";
            // 
            // rGbxSubscription
            // 
            this.rGbxSubscription.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.rGbxSubscription.Controls.Add(this.rChkSMSGateway);
            this.rGbxSubscription.Controls.Add(this.rChkMobile);
            this.rGbxSubscription.Controls.Add(this.rChbSubscriptions);
            this.rGbxSubscription.Controls.Add(this.rChkTurboTracker);
            this.rGbxSubscription.Controls.Add(this.rChkSipExtensions);
            this.rGbxSubscription.Controls.Add(this.rChkDravilor);
            this.rGbxSubscription.Controls.Add(this.rChkDDI);
            this.rGbxSubscription.Controls.Add(this.rChkFinancials);
            this.rGbxSubscription.Controls.Add(this.rChkFax);
            this.rGbxSubscription.HeaderMargin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.rGbxSubscription.HeaderText = "Subscription services to include";
            this.rGbxSubscription.Location = new System.Drawing.Point(6, 335);
            this.rGbxSubscription.Name = "rGbxSubscription";
            this.rGbxSubscription.Size = new System.Drawing.Size(267, 212);
            this.rGbxSubscription.TabIndex = 79;
            this.rGbxSubscription.Text = "Subscription services to include";
            // 
            // rChkSMSGateway
            // 
            this.rChkSMSGateway.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChkSMSGateway.Location = new System.Drawing.Point(9, 188);
            this.rChkSMSGateway.Name = "rChkSMSGateway";
            this.rChkSMSGateway.Size = new System.Drawing.Size(88, 18);
            this.rChkSMSGateway.TabIndex = 38;
            this.rChkSMSGateway.Text = "SMS Gateway";
            // 
            // rChkMobile
            // 
            this.rChkMobile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChkMobile.Location = new System.Drawing.Point(9, 21);
            this.rChkMobile.Name = "rChkMobile";
            this.rChkMobile.Size = new System.Drawing.Size(55, 18);
            this.rChkMobile.TabIndex = 31;
            this.rChkMobile.Text = "Mobile";
            // 
            // rChbSubscriptions
            // 
            this.rChbSubscriptions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChbSubscriptions.Location = new System.Drawing.Point(4, 0);
            this.rChbSubscriptions.Name = "rChbSubscriptions";
            this.rChbSubscriptions.Size = new System.Drawing.Size(15, 15);
            this.rChbSubscriptions.TabIndex = 37;
            this.rChbSubscriptions.CheckStateChanged += new System.EventHandler(this.rChbSubscriptions_CheckStateChanged);
            // 
            // rChkTurboTracker
            // 
            this.rChkTurboTracker.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChkTurboTracker.Location = new System.Drawing.Point(9, 164);
            this.rChkTurboTracker.Name = "rChkTurboTracker";
            this.rChkTurboTracker.Size = new System.Drawing.Size(89, 18);
            this.rChkTurboTracker.TabIndex = 37;
            this.rChkTurboTracker.Text = "Turbo Tracker";
            // 
            // rChkSipExtensions
            // 
            this.rChkSipExtensions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChkSipExtensions.Location = new System.Drawing.Point(9, 45);
            this.rChkSipExtensions.Name = "rChkSipExtensions";
            this.rChkSipExtensions.Size = new System.Drawing.Size(91, 18);
            this.rChkSipExtensions.TabIndex = 32;
            this.rChkSipExtensions.Text = "Sip Extensions";
            // 
            // rChkDravilor
            // 
            this.rChkDravilor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChkDravilor.Location = new System.Drawing.Point(9, 140);
            this.rChkDravilor.Name = "rChkDravilor";
            this.rChkDravilor.Size = new System.Drawing.Size(60, 18);
            this.rChkDravilor.TabIndex = 36;
            this.rChkDravilor.Text = "Full rate";
            // 
            // rChkDDI
            // 
            this.rChkDDI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChkDDI.Location = new System.Drawing.Point(9, 69);
            this.rChkDDI.Name = "rChkDDI";
            this.rChkDDI.Size = new System.Drawing.Size(113, 18);
            this.rChkDDI.TabIndex = 33;
            this.rChkDDI.Text = "Direct Dial In (DDI)";
            // 
            // rChkFinancials
            // 
            this.rChkFinancials.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChkFinancials.Location = new System.Drawing.Point(9, 116);
            this.rChkFinancials.Name = "rChkFinancials";
            this.rChkFinancials.Size = new System.Drawing.Size(68, 18);
            this.rChkFinancials.TabIndex = 35;
            this.rChkFinancials.Text = "Financials";
            // 
            // rChkFax
            // 
            this.rChkFax.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChkFax.Location = new System.Drawing.Point(9, 92);
            this.rChkFax.Name = "rChkFax";
            this.rChkFax.Size = new System.Drawing.Size(37, 18);
            this.rChkFax.TabIndex = 34;
            this.rChkFax.Text = "Fax";
            // 
            // rChkSoftwareLicenses
            // 
            this.rChkSoftwareLicenses.Location = new System.Drawing.Point(15, 553);
            this.rChkSoftwareLicenses.Name = "rChkSoftwareLicenses";
            this.rChkSoftwareLicenses.Size = new System.Drawing.Size(106, 18);
            this.rChkSoftwareLicenses.TabIndex = 39;
            this.rChkSoftwareLicenses.Text = "Software licenses";
            // 
            // rChbContract
            // 
            this.rChbContract.Location = new System.Drawing.Point(15, 610);
            this.rChbContract.Name = "rChbContract";
            this.rChbContract.Size = new System.Drawing.Size(125, 18);
            this.rChbContract.TabIndex = 34;
            this.rChbContract.Text = "Include contract sum";
            this.rChbContract.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rChbContract_ToggleStateChanged);
            // 
            // rChbUsage
            // 
            this.rChbUsage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.rChbUsage.Location = new System.Drawing.Point(15, 586);
            this.rChbUsage.Name = "rChbUsage";
            this.rChbUsage.Size = new System.Drawing.Size(89, 18);
            this.rChbUsage.TabIndex = 35;
            this.rChbUsage.Text = "Include usage";
            this.rChbUsage.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rChbUsage_ToggleStateChanged);
            // 
            // rChbSplitUsage
            // 
            this.rChbSplitUsage.Enabled = false;
            this.rChbSplitUsage.Location = new System.Drawing.Point(151, 586);
            this.rChbSplitUsage.Name = "rChbSplitUsage";
            this.rChbSplitUsage.Size = new System.Drawing.Size(42, 18);
            this.rChbSplitUsage.TabIndex = 36;
            this.rChbSplitUsage.Text = "Split";
            // 
            // logGroupBox
            // 
            this.logGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.logGroupBox.Controls.Add(this.currentRunProgressBar);
            this.logGroupBox.Controls.Add(this.currentRunLbl);
            this.logGroupBox.Controls.Add(this.overallProgressLbl);
            this.logGroupBox.Controls.Add(this.allRunsProgressBar);
            this.logGroupBox.Controls.Add(this.historyLogDatePicker);
            this.logGroupBox.Controls.Add(this.countdownLbl);
            this.logGroupBox.Controls.Add(this.detailedRatingLogList);
            this.logGroupBox.Controls.Add(this.ratingLogsList);
            this.logGroupBox.Controls.Add(this.companyLogsLabel);
            this.logGroupBox.Controls.Add(this.ratingLogsLabel);
            this.logGroupBox.Controls.Add(this.logUpdateNowBtn);
            this.logGroupBox.Controls.Add(this.updateAutomaticallyCheckBox);
            this.logGroupBox.Controls.Add(this.showOnlyFailedChb);
            this.logGroupBox.Controls.Add(this.logsPeriodLabel);
            this.logGroupBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logGroupBox.HeaderText = "Overview of batches";
            this.logGroupBox.Location = new System.Drawing.Point(302, 12);
            this.logGroupBox.Name = "logGroupBox";
            this.logGroupBox.Size = new System.Drawing.Size(1086, 692);
            this.logGroupBox.TabIndex = 0;
            this.logGroupBox.Text = "Overview of batches";
            // 
            // currentRunProgressBar
            // 
            this.currentRunProgressBar.Location = new System.Drawing.Point(560, 64);
            this.currentRunProgressBar.Name = "currentRunProgressBar";
            this.currentRunProgressBar.Size = new System.Drawing.Size(496, 24);
            this.currentRunProgressBar.TabIndex = 2;
            // 
            // currentRunLbl
            // 
            this.currentRunLbl.AutoSize = true;
            this.currentRunLbl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currentRunLbl.Location = new System.Drawing.Point(472, 71);
            this.currentRunLbl.Name = "currentRunLbl";
            this.currentRunLbl.Size = new System.Drawing.Size(82, 13);
            this.currentRunLbl.TabIndex = 84;
            this.currentRunLbl.Text = "Selected batch";
            // 
            // overallProgressLbl
            // 
            this.overallProgressLbl.AutoSize = true;
            this.overallProgressLbl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.overallProgressLbl.Location = new System.Drawing.Point(446, 28);
            this.overallProgressLbl.Name = "overallProgressLbl";
            this.overallProgressLbl.Size = new System.Drawing.Size(95, 13);
            this.overallProgressLbl.TabIndex = 0;
            this.overallProgressLbl.Text = "All active batches";
            // 
            // allRunsProgressBar
            // 
            this.allRunsProgressBar.Location = new System.Drawing.Point(560, 21);
            this.allRunsProgressBar.Name = "allRunsProgressBar";
            this.allRunsProgressBar.Size = new System.Drawing.Size(496, 24);
            this.allRunsProgressBar.TabIndex = 1;
            // 
            // historyLogDatePicker
            // 
            this.historyLogDatePicker.CustomFormat = "yyyy MMMM";
            this.historyLogDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.historyLogDatePicker.Location = new System.Drawing.Point(59, 28);
            this.historyLogDatePicker.Name = "historyLogDatePicker";
            this.historyLogDatePicker.Size = new System.Drawing.Size(164, 20);
            this.historyLogDatePicker.TabIndex = 83;
            this.historyLogDatePicker.TabStop = false;
            this.historyLogDatePicker.Text = "2023 december";
            this.historyLogDatePicker.Value = new System.DateTime(2023, 12, 28, 13, 47, 36, 145);
            this.historyLogDatePicker.Closed += new Telerik.WinControls.UI.RadPopupClosedEventHandler(this.historyLogDatePicker_Closed);
            // 
            // countdownLbl
            // 
            this.countdownLbl.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.countdownLbl.Image = global::jalvoTra.Properties.Resources.Hourglass_32x;
            this.countdownLbl.Location = new System.Drawing.Point(375, 34);
            this.countdownLbl.Name = "countdownLbl";
            this.countdownLbl.Size = new System.Drawing.Size(60, 44);
            this.countdownLbl.TabIndex = 82;
            this.countdownLbl.Text = "5";
            this.countdownLbl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // detailedRatingLogList
            // 
            this.detailedRatingLogList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.detailedRatingLogList.Location = new System.Drawing.Point(15, 309);
            this.detailedRatingLogList.Name = "detailedRatingLogList";
            this.detailedRatingLogList.Size = new System.Drawing.Size(1066, 371);
            this.detailedRatingLogList.TabIndex = 81;
            // 
            // ratingLogsList
            // 
            this.ratingLogsList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ratingLogsList.Location = new System.Drawing.Point(15, 100);
            this.ratingLogsList.Name = "ratingLogsList";
            this.ratingLogsList.Size = new System.Drawing.Size(1066, 171);
            this.ratingLogsList.TabIndex = 0;
            this.ratingLogsList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ratingLogsList_CellClick);
            // 
            // companyLogsLabel
            // 
            this.companyLogsLabel.Location = new System.Drawing.Point(15, 285);
            this.companyLogsLabel.Name = "companyLogsLabel";
            this.companyLogsLabel.Size = new System.Drawing.Size(149, 18);
            this.companyLogsLabel.TabIndex = 2;
            this.companyLogsLabel.Text = "Companies in selected batch";
            // 
            // ratingLogsLabel
            // 
            this.ratingLogsLabel.Location = new System.Drawing.Point(15, 70);
            this.ratingLogsLabel.Name = "ratingLogsLabel";
            this.ratingLogsLabel.Size = new System.Drawing.Size(93, 18);
            this.ratingLogsLabel.TabIndex = 1;
            this.ratingLogsLabel.Text = "Batches in period";
            // 
            // logUpdateNowBtn
            // 
            this.logUpdateNowBtn.Location = new System.Drawing.Point(249, 50);
            this.logUpdateNowBtn.Name = "logUpdateNowBtn";
            this.logUpdateNowBtn.Size = new System.Drawing.Size(120, 28);
            this.logUpdateNowBtn.TabIndex = 6;
            this.logUpdateNowBtn.Text = "Update now";
            this.logUpdateNowBtn.Click += new System.EventHandler(this.logUpdateNowBtn_Click);
            // 
            // updateAutomaticallyCheckBox
            // 
            this.updateAutomaticallyCheckBox.Location = new System.Drawing.Point(249, 28);
            this.updateAutomaticallyCheckBox.Name = "updateAutomaticallyCheckBox";
            this.updateAutomaticallyCheckBox.Size = new System.Drawing.Size(127, 18);
            this.updateAutomaticallyCheckBox.TabIndex = 34;
            this.updateAutomaticallyCheckBox.Text = "Update automatically";
            this.updateAutomaticallyCheckBox.CheckStateChanged += new System.EventHandler(this.updateAutomaticallyCheckBox_CheckStateChanged);
            // 
            // showOnlyFailedChb
            // 
            this.showOnlyFailedChb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showOnlyFailedChb.Location = new System.Drawing.Point(191, 285);
            this.showOnlyFailedChb.Name = "showOnlyFailedChb";
            this.showOnlyFailedChb.Size = new System.Drawing.Size(159, 18);
            this.showOnlyFailedChb.TabIndex = 33;
            this.showOnlyFailedChb.Text = "Show only failed companies";
            // 
            // logsPeriodLabel
            // 
            this.logsPeriodLabel.Location = new System.Drawing.Point(15, 29);
            this.logsPeriodLabel.Name = "logsPeriodLabel";
            this.logsPeriodLabel.Size = new System.Drawing.Size(38, 18);
            this.logsPeriodLabel.TabIndex = 0;
            this.logsPeriodLabel.Text = "Period";
            // 
            // refreshLogTimer
            // 
            this.refreshLogTimer.Interval = 1000;
            this.refreshLogTimer.Tick += new System.EventHandler(this.refreshLogTimer_Tick);
            // 
            // rDtpPeriodStart
            // 
            this.rDtpPeriodStart.CustomFormat = "yyyy MMMM";
            this.rDtpPeriodStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.rDtpPeriodStart.Location = new System.Drawing.Point(65, 108);
            this.rDtpPeriodStart.Name = "rDtpPeriodStart";
            this.rDtpPeriodStart.Size = new System.Drawing.Size(207, 20);
            this.rDtpPeriodStart.TabIndex = 84;
            this.rDtpPeriodStart.TabStop = false;
            this.rDtpPeriodStart.Text = "2023 december";
            this.rDtpPeriodStart.Value = new System.DateTime(2023, 12, 28, 13, 47, 36, 145);
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.radLabel7);
            this.radGroupBox1.Controls.Add(this.radLabel5);
            this.radGroupBox1.Controls.Add(this.radLabel6);
            this.radGroupBox1.Controls.Add(this.radDateTimePickerSubscriptionTo);
            this.radGroupBox1.Controls.Add(this.radDateTimePickerSubscriptionFrom);
            this.radGroupBox1.Controls.Add(this.radCheckBoxNewContracts);
            this.radGroupBox1.Controls.Add(this.radCheckBoxDontIncludeNewCorrections);
            this.radGroupBox1.Controls.Add(this.rChkSoftwareLicenses);
            this.radGroupBox1.Controls.Add(this.radChkSelectedCompany);
            this.radGroupBox1.Controls.Add(this.radCmbInvoiceGroups);
            this.radGroupBox1.Controls.Add(this.radLabel4);
            this.radGroupBox1.Controls.Add(this.radLabel3);
            this.radGroupBox1.Controls.Add(this.radLabel2);
            this.radGroupBox1.Controls.Add(this.radLabel1);
            this.radGroupBox1.Controls.Add(this.radDtpUsageTo);
            this.radGroupBox1.Controls.Add(this.radDtpUsageFrom);
            this.radGroupBox1.Controls.Add(this.radDtpContractsTo);
            this.radGroupBox1.Controls.Add(this.radDtpContractsFrom);
            this.radGroupBox1.Controls.Add(this.rLblUsageMonths);
            this.radGroupBox1.Controls.Add(this.rLblContractMonths);
            this.radGroupBox1.Controls.Add(this.cmpLbl);
            this.radGroupBox1.Controls.Add(this.rChkAllCompanies);
            this.radGroupBox1.Controls.Add(this.rCmbCompany);
            this.radGroupBox1.Controls.Add(this.rChbSplitUsage);
            this.radGroupBox1.Controls.Add(this.rChbContract);
            this.radGroupBox1.Controls.Add(this.rBtnExecute);
            this.radGroupBox1.Controls.Add(this.rDtpPeriodStart);
            this.radGroupBox1.Controls.Add(this.rLblPeriod);
            this.radGroupBox1.Controls.Add(this.rChbUsage);
            this.radGroupBox1.Controls.Add(this.rGbxSubscription);
            this.radGroupBox1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radGroupBox1.HeaderText = "Start new batch";
            this.radGroupBox1.Location = new System.Drawing.Point(16, 12);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(282, 692);
            this.radGroupBox1.TabIndex = 85;
            this.radGroupBox1.Text = "Start new batch";
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(6, 268);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(126, 18);
            this.radLabel7.TabIndex = 103;
            this.radLabel7.Text = "Months for subscription";
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(152, 285);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(19, 18);
            this.radLabel5.TabIndex = 101;
            this.radLabel5.Text = "To";
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(7, 285);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(32, 18);
            this.radLabel6.TabIndex = 99;
            this.radLabel6.Text = "From";
            // 
            // radDateTimePickerSubscriptionTo
            // 
            this.radDateTimePickerSubscriptionTo.Location = new System.Drawing.Point(152, 303);
            this.radDateTimePickerSubscriptionTo.Name = "radDateTimePickerSubscriptionTo";
            this.radDateTimePickerSubscriptionTo.Size = new System.Drawing.Size(122, 20);
            this.radDateTimePickerSubscriptionTo.TabIndex = 102;
            this.radDateTimePickerSubscriptionTo.TabStop = false;
            this.radDateTimePickerSubscriptionTo.Text = System.DateTime.Now.ToString("d");
            this.radDateTimePickerSubscriptionTo.Value = System.DateTime.Now;
            this.radDateTimePickerSubscriptionTo.ValueChanged += new System.EventHandler(this.endDatePicked);
            // 
            // radDateTimePickerSubscriptionFrom
            // 
            this.radDateTimePickerSubscriptionFrom.Location = new System.Drawing.Point(7, 303);
            this.radDateTimePickerSubscriptionFrom.Name = "radDateTimePickerSubscriptionFrom";
            this.radDateTimePickerSubscriptionFrom.Size = new System.Drawing.Size(122, 20);
            this.radDateTimePickerSubscriptionFrom.TabIndex = 100;
            this.radDateTimePickerSubscriptionFrom.TabStop = false;
            this.radDateTimePickerSubscriptionFrom.Text = System.DateTime.Now.ToString("d");
            this.radDateTimePickerSubscriptionFrom.Value = System.DateTime.Now;
            this.radDateTimePickerSubscriptionFrom.ValueChanged += new System.EventHandler(this.startDatePicked);
            // 
            // radCheckBoxNewContracts
            // 
            this.radCheckBoxNewContracts.Location = new System.Drawing.Point(151, 553);
            this.radCheckBoxNewContracts.Name = "radCheckBoxNewContracts";
            this.radCheckBoxNewContracts.Size = new System.Drawing.Size(115, 18);
            this.radCheckBoxNewContracts.TabIndex = 98;
            this.radCheckBoxNewContracts.Text = "Kun nye kontrakter";
            // 
            // radCheckBoxDontIncludeNewCorrections
            // 
            this.radCheckBoxDontIncludeNewCorrections.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radCheckBoxDontIncludeNewCorrections.Location = new System.Drawing.Point(151, 610);
            this.radCheckBoxDontIncludeNewCorrections.Name = "radCheckBoxDontIncludeNewCorrections";
            this.radCheckBoxDontIncludeNewCorrections.Size = new System.Drawing.Size(124, 18);
            this.radCheckBoxDontIncludeNewCorrections.TabIndex = 97;
            this.radCheckBoxDontIncludeNewCorrections.Text = "vise nye reguleringer";
            // 
            // radChkSelectedCompany
            // 
            this.radChkSelectedCompany.Location = new System.Drawing.Point(142, 23);
            this.radChkSelectedCompany.Name = "radChkSelectedCompany";
            this.radChkSelectedCompany.Size = new System.Drawing.Size(137, 18);
            this.radChkSelectedCompany.TabIndex = 86;
            this.radChkSelectedCompany.Text = "Only selected company";
            this.radChkSelectedCompany.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radChkSelectedCompany_ToggleStateChanged);
            // 
            // radCmbInvoiceGroups
            // 
            this.radCmbInvoiceGroups.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radCmbInvoiceGroups.Location = new System.Drawing.Point(6, 47);
            this.radCmbInvoiceGroups.Name = "radCmbInvoiceGroups";
            this.radCmbInvoiceGroups.Size = new System.Drawing.Size(265, 20);
            this.radCmbInvoiceGroups.TabIndex = 96;
            this.radCmbInvoiceGroups.Text = "radDropDownList1";
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(150, 161);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(19, 18);
            this.radLabel4.TabIndex = 95;
            this.radLabel4.Text = "To";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(4, 161);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(32, 18);
            this.radLabel3.TabIndex = 95;
            this.radLabel3.Text = "From";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(150, 224);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(19, 18);
            this.radLabel2.TabIndex = 94;
            this.radLabel2.Text = "To";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(5, 224);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(32, 18);
            this.radLabel1.TabIndex = 93;
            this.radLabel1.Text = "From";
            // 
            // radDtpUsageTo
            // 
            this.radDtpUsageTo.Location = new System.Drawing.Point(150, 242);
            this.radDtpUsageTo.Name = "radDtpUsageTo";
            this.radDtpUsageTo.Size = new System.Drawing.Size(122, 20);
            this.radDtpUsageTo.TabIndex = 94;
            this.radDtpUsageTo.TabStop = false;
            this.radDtpUsageTo.Text = System.DateTime.Now.ToString("d");
            this.radDtpUsageTo.Value = System.DateTime.Now;
            this.radDtpUsageTo.ValueChanged += new System.EventHandler(this.endDatePicked);
            // 
            // radDtpUsageFrom
            // 
            this.radDtpUsageFrom.Location = new System.Drawing.Point(5, 242);
            this.radDtpUsageFrom.Name = "radDtpUsageFrom";
            this.radDtpUsageFrom.Size = new System.Drawing.Size(122, 20);
            this.radDtpUsageFrom.TabIndex = 93;
            this.radDtpUsageFrom.TabStop = false;
            this.radDtpUsageFrom.Text = System.DateTime.Now.ToString("d");
            this.radDtpUsageFrom.Value = System.DateTime.Now;
            this.radDtpUsageFrom.ValueChanged += new System.EventHandler(this.startDatePicked);
            // 
            // radDtpContractsTo
            // 
            this.radDtpContractsTo.Location = new System.Drawing.Point(150, 180);
            this.radDtpContractsTo.Name = "radDtpContractsTo";
            this.radDtpContractsTo.Size = new System.Drawing.Size(122, 20);
            this.radDtpContractsTo.TabIndex = 92;
            this.radDtpContractsTo.TabStop = false;
            this.radDtpContractsTo.Text = System.DateTime.Now.ToString("d");
            this.radDtpContractsTo.Value = System.DateTime.Now;
            this.radDtpContractsTo.ValueChanged += new System.EventHandler(this.endDatePicked);
            // 
            // radDtpContractsFrom
            // 
            this.radDtpContractsFrom.Location = new System.Drawing.Point(5, 180);
            this.radDtpContractsFrom.Name = "radDtpContractsFrom";
            this.radDtpContractsFrom.Size = new System.Drawing.Size(122, 20);
            this.radDtpContractsFrom.TabIndex = 91;
            this.radDtpContractsFrom.TabStop = false;
            this.radDtpContractsFrom.Text = System.DateTime.Now.ToString("d");
            this.radDtpContractsFrom.Value = System.DateTime.Now;
            this.radDtpContractsFrom.ValueChanged += new System.EventHandler(this.startDatePicked);
            // 
            // rLblUsageMonths
            // 
            this.rLblUsageMonths.Location = new System.Drawing.Point(5, 202);
            this.rLblUsageMonths.Name = "rLblUsageMonths";
            this.rLblUsageMonths.Size = new System.Drawing.Size(94, 18);
            this.rLblUsageMonths.TabIndex = 87;
            this.rLblUsageMonths.Text = "Months for usage";
            // 
            // rLblContractMonths
            // 
            this.rLblContractMonths.Location = new System.Drawing.Point(5, 139);
            this.rLblContractMonths.Name = "rLblContractMonths";
            this.rLblContractMonths.Size = new System.Drawing.Size(110, 18);
            this.rLblContractMonths.TabIndex = 85;
            this.rLblContractMonths.Text = "Months for contracts";
            // 
            // cmpLbl
            // 
            this.cmpLbl.Location = new System.Drawing.Point(5, 85);
            this.cmpLbl.Name = "cmpLbl";
            this.cmpLbl.Size = new System.Drawing.Size(54, 18);
            this.cmpLbl.TabIndex = 24;
            this.cmpLbl.Text = "Company";
            // 
            // frmCreateContractInvoices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1400, 708);
            this.Controls.Add(this.radGroupBox1);
            this.Controls.Add(this.logGroupBox);
            this.Name = "frmCreateContractInvoices";
            this.Text = "frmCreateInvoices";
            this.Load += new System.EventHandler(this.frmCreateInvoices_Load);
            this.Shown += new System.EventHandler(this.frmCreateContractInvoices_Shown);
            this.Controls.SetChildIndex(this.logGroupBox, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.radGroupBox1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCmbCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkAllCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rBtnExecute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rGbxSubscription)).EndInit();
            this.rGbxSubscription.ResumeLayout(false);
            this.rGbxSubscription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSMSGateway)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbSubscriptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkTurboTracker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSipExtensions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDravilor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkDDI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFinancials)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkFax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChkSoftwareLicenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbContract)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rChbSplitUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logGroupBox)).EndInit();
            this.logGroupBox.ResumeLayout(false);
            this.logGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.currentRunProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allRunsProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.historyLogDatePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.countdownLbl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailedRatingLogList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ratingLogsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyLogsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ratingLogsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logUpdateNowBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updateAutomaticallyCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showOnlyFailedChb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logsPeriodLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rDtpPeriodStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDateTimePickerSubscriptionTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDateTimePickerSubscriptionFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxNewContracts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxDontIncludeNewCorrections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radChkSelectedCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCmbInvoiceGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDtpUsageTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDtpUsageFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDtpContractsTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDtpContractsFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblUsageMonths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rLblContractMonths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmpLbl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private RadCompanyCombo rCmbCompany;
        private RadCheckBox rChkAllCompanies;
        private RadButton rBtnExecute;
        private RadLabel rLblPeriod;
        private RadGroupBox rGbxSubscription;
        private RadCheckBox rChkMobile;
        private RadCheckBox rChbSubscriptions;
        private RadCheckBox rChkTurboTracker;
        private RadCheckBox rChkSipExtensions;
        private RadCheckBox rChkDravilor;
        private RadCheckBox rChkDDI;
        private RadCheckBox rChkFinancials;
        private RadCheckBox rChkFax;
        private RadCheckBox rChbContract;
        private RadCheckBox rChbUsage;
        private RadCheckBox rChkSMSGateway;
        private RadCheckBox rChbSplitUsage;
        private RadGroupBox logGroupBox;
        private RadCheckBox showOnlyFailedChb;
        private RadLabel logsPeriodLabel;
        private RadButton logUpdateNowBtn;
        private RadCheckBox updateAutomaticallyCheckBox;
        private RadLabel companyLogsLabel;
        private RadLabel ratingLogsLabel;
        private System.Windows.Forms.DataGridView ratingLogsList;
        private System.Windows.Forms.DataGridView detailedRatingLogList;
        private RadLabel countdownLbl;
        private System.Windows.Forms.Timer refreshLogTimer;
        private RadDateTimePicker historyLogDatePicker;
        private RadDateTimePicker rDtpPeriodStart;
        private RadProgressBar allRunsProgressBar;
        private System.Windows.Forms.Label overallProgressLbl;
        private System.Windows.Forms.Label currentRunLbl;
        private RadProgressBar currentRunProgressBar;
        private RadGroupBox radGroupBox1;
        private RadLabel cmpLbl;
        private RadLabel rLblContractMonths;
        private RadLabel rLblUsageMonths;
        private RadDateTimePicker radDtpUsageTo;
        private RadDateTimePicker radDtpUsageFrom;
        private RadDateTimePicker radDtpContractsTo;
        private RadDateTimePicker radDtpContractsFrom;
        private RadLabel radLabel3;
        private RadLabel radLabel2;
        private RadLabel radLabel1;
        private RadLabel radLabel4;
        private RadDropDownList radCmbInvoiceGroups;
        private RadCheckBox radChkSelectedCompany;
        private RadCheckBox rChkSoftwareLicenses;
        private RadCheckBox radCheckBoxDontIncludeNewCorrections;
        private RadCheckBox radCheckBoxNewContracts;
        private RadLabel radLabel7;
        private RadLabel radLabel5;
        private RadLabel radLabel6;
        private RadDateTimePicker radDateTimePickerSubscriptionTo;
        private RadDateTimePicker radDateTimePickerSubscriptionFrom;
    }
}
