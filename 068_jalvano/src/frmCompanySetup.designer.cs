namespace jalvano
{
    partial class frmCompanySetup
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.AccessibleRole accessibleRoleVar2 = System.Windows.Forms.AccessibleRole.Grouping;
            Telerik.WinControls.UI.RadListDataItem radListDataItem3 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem4 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem5 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.RadListDataItem radListDataItem6 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem7 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem8 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem9 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem10 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCompanySetup));
            this.radPageView1 = new Telerik.WinControls.UI.RadPageView();
            this.radPageViewSetup = new Telerik.WinControls.UI.RadPageViewPage();
            this.lblSMSQuota = new Telerik.WinControls.UI.RadLabel();
            this.txtSMSQuota = new Telerik.WinControls.UI.RadTextBox();
            this.chkSMSAllowUrl = new Telerik.WinControls.UI.RadCheckBox();
            this.radHistoryButton = new Telerik.WinControls.UI.RadButton();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.radCheckBoxAnonymous = new Telerik.WinControls.UI.RadCheckBox();
            this.lblCerillion = new Telerik.WinControls.UI.RadLabel();
            this.tbCerillion = new Telerik.WinControls.UI.RadTextBox();
            this.groupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.label2 = new Telerik.WinControls.UI.RadLabel();
            this.radDropDownSMSGatewayPriceLists = new elbeLix.iRadDropDownList();
            this.chkShowIncomingNumbersInStatistics = new Telerik.WinControls.UI.RadCheckBox();
            this.chkLimitInboundLines = new Telerik.WinControls.UI.RadCheckBox();
            this.clearParentCompany = new Telerik.WinControls.UI.RadButton();
            this.radParentCompanyCombo = new elbeLix.RadCompanyCombo();
            this.parentCompanyLabel = new Telerik.WinControls.UI.RadLabel();
            this.chkShowMobileExtension = new Telerik.WinControls.UI.RadCheckBox();
            this.chkNoSubscriptionUpdatesEmails = new Telerik.WinControls.UI.RadCheckBox();
            this.chkEnableChannelSpy = new Telerik.WinControls.UI.RadCheckBox();
            this.chkEnableMobileCIDEverywhere = new Telerik.WinControls.UI.RadCheckBox();
            this.chkEnableNameMobileToLocal = new Telerik.WinControls.UI.RadCheckBox();
            this.chkEnableCIDLocalToMobile = new Telerik.WinControls.UI.RadCheckBox();
            this.lblExternalCompanyId = new Telerik.WinControls.UI.RadLabel();
            this.txtExternalCompanyId = new Telerik.WinControls.UI.RadTextBox();
            this.chkSendUsageWarningEmail = new Telerik.WinControls.UI.RadCheckBox();
            this.rddlDefaultDepartment = new elbeLix.iRadDropDownList();
            this.rlDefaultDepartment = new Telerik.WinControls.UI.RadLabel();
            this.chkIsMigrated = new Telerik.WinControls.UI.RadCheckBox();
            this.chkShowDNDandBusyonBLF = new Telerik.WinControls.UI.RadCheckBox();
            this.radDropDownCallRatesInternationalPriceList = new elbeLix.iRadDropDownList();
            this.rlCallSalesRatesInternational = new Telerik.WinControls.UI.RadLabel();
            this.chkDisableDNDFromApps = new Telerik.WinControls.UI.RadCheckBox();
            this.radDropDownCallRatesNationalPriceList = new elbeLix.iRadDropDownList();
            this.cmbOuterSystemType = new elbeLix.iRadDropDownList();
            this.radDropDownSubscriptionContract = new elbeLix.iRadDropDownList();
            this.cmbEconomic = new elbeLix.iRadDropDownList();
            this.radDropDownDiscount = new elbeLix.iRadDropDownList();
            this.radDropDownCallPrice = new elbeLix.iRadDropDownList();
            this.chkNoOutgoing = new Telerik.WinControls.UI.RadCheckBox();
            this.txtCalllimit = new Telerik.WinControls.UI.RadTextBox();
            this.chkChanges = new Telerik.WinControls.UI.RadCheckBox();
            this.txtTimeZone = new Telerik.WinControls.UI.RadTextBox();
            this.txtnumberoflines = new Telerik.WinControls.UI.RadTextBox();
            this.chkDowngrademobiles = new Telerik.WinControls.UI.RadCheckBox();
            this.txtOuterPlandentPassword = new Telerik.WinControls.UI.RadTextBox();
            this.txtOuterPlandentRemoteEnd = new Telerik.WinControls.UI.RadTextBox();
            this.txtOuterPlandentUser = new Telerik.WinControls.UI.RadTextBox();
            this.txtWebInterfaceKey = new Telerik.WinControls.UI.RadTextBox();
            this.chkFixnetMobilesFree = new Telerik.WinControls.UI.RadCheckBox();
            this.chkUseroverwriteExtension = new Telerik.WinControls.UI.RadCheckBox();
            this.chkNoPickupFkeys = new Telerik.WinControls.UI.RadCheckBox();
            this.txtAgentXMLLink = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.lblOuterSystemType = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.Label7 = new Telerik.WinControls.UI.RadLabel();
            this.Label13 = new Telerik.WinControls.UI.RadLabel();
            this.label26 = new Telerik.WinControls.UI.RadLabel();
            this.lblOuterPlandentPassword = new Telerik.WinControls.UI.RadLabel();
            this.lblOuterPlandentRemoteEnd = new Telerik.WinControls.UI.RadLabel();
            this.lblOuterPlandentUser = new Telerik.WinControls.UI.RadLabel();
            this.label19 = new Telerik.WinControls.UI.RadLabel();
            this.label18 = new Telerik.WinControls.UI.RadLabel();
            this.label17 = new Telerik.WinControls.UI.RadLabel();
            this.radPageViewCalendar = new Telerik.WinControls.UI.RadPageViewPage();
            this.PanelOutlook = new Telerik.WinControls.UI.RadPanel();
            this.btnTestConnection = new Telerik.WinControls.UI.RadButton();
            this.txtOutlookServer = new Telerik.WinControls.UI.RadTextBox();
            this.txtOutlookPassword = new Telerik.WinControls.UI.RadTextBox();
            this.txtOutlookUser = new Telerik.WinControls.UI.RadTextBox();
            this.lblExample1 = new Telerik.WinControls.UI.RadLabel();
            this.lblServer = new Telerik.WinControls.UI.RadLabel();
            this.label25 = new Telerik.WinControls.UI.RadLabel();
            this.label24 = new Telerik.WinControls.UI.RadLabel();
            this.txtOutlookEventsLogin = new Telerik.WinControls.UI.RadTextBox();
            this.label27 = new Telerik.WinControls.UI.RadLabel();
            this.PanelOffice365 = new System.Windows.Forms.Panel();
            this.BtnOfficeTestConnection = new Telerik.WinControls.UI.RadButton();
            this.TextboxOfficeEventsLogin = new Telerik.WinControls.UI.RadTextBox();
            this.label28 = new Telerik.WinControls.UI.RadLabel();
            this.lblTenant = new Telerik.WinControls.UI.RadLabel();
            this.BtnRequestTenantID = new Telerik.WinControls.UI.RadButton();
            this.TextboxTenantID = new Telerik.WinControls.UI.RadTextBox();
            this.PanelGoogleTokens = new System.Windows.Forms.Panel();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            this.gridViewGoogleTokens = new Telerik.WinControls.UI.RadGridView();
            this.ClearBlacklistButton = new Telerik.WinControls.UI.RadButton();
            this.cmbCalendar = new elbeLix.iRadDropDownList();
            this.label23 = new Telerik.WinControls.UI.RadLabel();
            this.radPageViewPagePool = new Telerik.WinControls.UI.RadPageViewPage();
            this.rlPoolActionsLog = new Telerik.WinControls.UI.RadLabel();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.rlStartDate = new Telerik.WinControls.UI.RadLabel();
            this.rgvPoolActionsLog = new Telerik.WinControls.UI.RadGridView();
            this.rcbSendNotifications = new Telerik.WinControls.UI.RadCheckBox();
            this.rtbAdminEmail = new Telerik.WinControls.UI.RadTextBox();
            this.rlAdminEmail = new Telerik.WinControls.UI.RadLabel();
            this.rbRemovePool = new Telerik.WinControls.UI.RadButton();
            this.rtbPoolName = new Telerik.WinControls.UI.RadTextBox();
            this.rlPoolName = new Telerik.WinControls.UI.RadLabel();
            this.radPageViewRoles = new Telerik.WinControls.UI.RadPageViewPage();
            this.elementHostWithKeyDown1 = new WpfWinforms.ElementHostWithKeyDown();
            this.radPageViewGraph = new Telerik.WinControls.UI.RadPageViewPage();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.radDropTeamsSyncType = new elbeLix.iRadDropDownList();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.graphPanel = new System.Windows.Forms.Panel();
            this.radBtnGraphRequest = new Telerik.WinControls.UI.RadButton();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radTextTenantInviteEmail = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radBtnGraphInvite = new Telerik.WinControls.UI.RadButton();
            this.radTextGraphTenant = new Telerik.WinControls.UI.RadTextBox();
            this.radPageViewCloudFactory = new Telerik.WinControls.UI.RadPageViewPage();
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.radBtnRemoveCFCompany = new Telerik.WinControls.UI.RadButton();
            this.radDropDownCFCustomers = new elbeLix.iRadDropDownList();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.PanelContainer = new Telerik.WinControls.UI.RadScrollablePanelContainer();
            this.radScrollablePanel1 = new Telerik.WinControls.UI.RadScrollablePanel();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).BeginInit();
            this.radPageView1.SuspendLayout();
            this.radPageViewSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblSMSQuota)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSMSQuota)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSMSAllowUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radHistoryButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxAnonymous)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCerillion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbCerillion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownSMSGatewayPriceLists)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowIncomingNumbersInStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLimitInboundLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clearParentCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radParentCompanyCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parentCompanyLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMobileExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoSubscriptionUpdatesEmails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableChannelSpy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableMobileCIDEverywhere)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableNameMobileToLocal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableCIDLocalToMobile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExternalCompanyId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExternalCompanyId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendUsageWarningEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlDefaultDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlDefaultDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsMigrated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowDNDandBusyonBLF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownCallRatesInternationalPriceList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlCallSalesRatesInternational)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisableDNDFromApps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownCallRatesNationalPriceList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOuterSystemType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownSubscriptionContract)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEconomic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownDiscount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownCallPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoOutgoing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalllimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeZone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtnumberoflines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDowngrademobiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOuterPlandentPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOuterPlandentRemoteEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOuterPlandentUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWebInterfaceKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFixnetMobilesFree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseroverwriteExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoPickupFkeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAgentXMLLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOuterSystemType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOuterPlandentPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOuterPlandentRemoteEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOuterPlandentUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).BeginInit();
            this.radPageViewCalendar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelOutlook)).BeginInit();
            this.PanelOutlook.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnTestConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutlookServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutlookPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutlookUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExample1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutlookEventsLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label27)).BeginInit();
            this.PanelOffice365.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BtnOfficeTestConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextboxOfficeEventsLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTenant)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnRequestTenantID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextboxTenantID)).BeginInit();
            this.PanelGoogleTokens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGoogleTokens)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGoogleTokens.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClearBlacklistButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCalendar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label23)).BeginInit();
            this.radPageViewPagePool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rlPoolActionsLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvPoolActionsLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvPoolActionsLog.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbSendNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbAdminEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlAdminEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbRemovePool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbPoolName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlPoolName)).BeginInit();
            this.radPageViewRoles.SuspendLayout();
            this.radPageViewGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radDropTeamsSyncType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            this.graphPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radBtnGraphRequest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextTenantInviteEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBtnGraphInvite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextGraphTenant)).BeginInit();
            this.radPageViewCloudFactory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
            this.radPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radBtnRemoveCFCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownCFCustomers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radScrollablePanel1)).BeginInit();
            this.radScrollablePanel1.PanelContainer.SuspendLayout();
            this.radScrollablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // radPageView1
            // 
            this.radPageView1.Controls.Add(this.radPageViewSetup);
            this.radPageView1.Controls.Add(this.radPageViewCalendar);
            this.radPageView1.Controls.Add(this.radPageViewPagePool);
            this.radPageView1.Controls.Add(this.radPageViewRoles);
            this.radPageView1.Controls.Add(this.radPageViewGraph);
            this.radPageView1.Controls.Add(this.radPageViewCloudFactory);
            this.radPageView1.Location = new System.Drawing.Point(1, 1);
            this.radPageView1.Name = "radPageView1";
            // 
            // 
            // 
            this.radPageView1.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.radPageView1.SelectedPage = this.radPageViewSetup;
            this.radPageView1.Size = new System.Drawing.Size(1000, 700);
            this.radPageView1.TabIndex = 61;
            this.radPageView1.SelectedPageChanging += new System.EventHandler<Telerik.WinControls.UI.RadPageViewCancelEventArgs>(this.radPageView1_SelectedPageChanging);

            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).StripButtons = ~Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).ItemFitMode = Telerik.WinControls.UI.StripViewItemFitMode.Fill;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Left;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).ItemContentOrientation = Telerik.WinControls.UI.PageViewContentOrientation.Horizontal;
            // 
            // radPageViewSetup
            // 
            this.radPageViewSetup.Controls.Add(this.lblSMSQuota);
            this.radPageViewSetup.Controls.Add(this.txtSMSQuota);
            this.radPageViewSetup.Controls.Add(this.chkSMSAllowUrl);
            this.radPageViewSetup.Controls.Add(this.radHistoryButton);
            this.radPageViewSetup.Controls.Add(this.radLabel9);
            this.radPageViewSetup.Controls.Add(this.radLabel8);
            this.radPageViewSetup.Controls.Add(this.radCheckBoxAnonymous);
            this.radPageViewSetup.Controls.Add(this.lblCerillion);
            this.radPageViewSetup.Controls.Add(this.tbCerillion);
            this.radPageViewSetup.Controls.Add(this.groupBox1);
            this.radPageViewSetup.Controls.Add(this.chkShowIncomingNumbersInStatistics);
            this.radPageViewSetup.Controls.Add(this.chkLimitInboundLines);
            this.radPageViewSetup.Controls.Add(this.clearParentCompany);
            this.radPageViewSetup.Controls.Add(this.radParentCompanyCombo);
            this.radPageViewSetup.Controls.Add(this.parentCompanyLabel);
            this.radPageViewSetup.Controls.Add(this.chkShowMobileExtension);
            this.radPageViewSetup.Controls.Add(this.chkNoSubscriptionUpdatesEmails);
            this.radPageViewSetup.Controls.Add(this.chkEnableChannelSpy);
            this.radPageViewSetup.Controls.Add(this.chkEnableMobileCIDEverywhere);
            this.radPageViewSetup.Controls.Add(this.chkEnableNameMobileToLocal);
            this.radPageViewSetup.Controls.Add(this.chkEnableCIDLocalToMobile);
            this.radPageViewSetup.Controls.Add(this.lblExternalCompanyId);
            this.radPageViewSetup.Controls.Add(this.txtExternalCompanyId);
            this.radPageViewSetup.Controls.Add(this.chkSendUsageWarningEmail);
            this.radPageViewSetup.Controls.Add(this.rddlDefaultDepartment);
            this.radPageViewSetup.Controls.Add(this.rlDefaultDepartment);
            this.radPageViewSetup.Controls.Add(this.chkIsMigrated);
            this.radPageViewSetup.Controls.Add(this.chkShowDNDandBusyonBLF);
            this.radPageViewSetup.Controls.Add(this.radDropDownCallRatesInternationalPriceList);
            this.radPageViewSetup.Controls.Add(this.rlCallSalesRatesInternational);
            this.radPageViewSetup.Controls.Add(this.chkDisableDNDFromApps);
            this.radPageViewSetup.Controls.Add(this.radDropDownCallRatesNationalPriceList);
            this.radPageViewSetup.Controls.Add(this.cmbOuterSystemType);
            this.radPageViewSetup.Controls.Add(this.radDropDownSubscriptionContract);
            this.radPageViewSetup.Controls.Add(this.cmbEconomic);
            this.radPageViewSetup.Controls.Add(this.radDropDownDiscount);
            this.radPageViewSetup.Controls.Add(this.radDropDownCallPrice);
            this.radPageViewSetup.Controls.Add(this.chkNoOutgoing);
            this.radPageViewSetup.Controls.Add(this.txtCalllimit);
            this.radPageViewSetup.Controls.Add(this.chkChanges);
            this.radPageViewSetup.Controls.Add(this.txtTimeZone);
            this.radPageViewSetup.Controls.Add(this.txtnumberoflines);
            this.radPageViewSetup.Controls.Add(this.chkDowngrademobiles);
            this.radPageViewSetup.Controls.Add(this.txtOuterPlandentPassword);
            this.radPageViewSetup.Controls.Add(this.txtOuterPlandentRemoteEnd);
            this.radPageViewSetup.Controls.Add(this.txtOuterPlandentUser);
            this.radPageViewSetup.Controls.Add(this.txtWebInterfaceKey);
            this.radPageViewSetup.Controls.Add(this.chkFixnetMobilesFree);
            this.radPageViewSetup.Controls.Add(this.chkUseroverwriteExtension);
            this.radPageViewSetup.Controls.Add(this.chkNoPickupFkeys);
            this.radPageViewSetup.Controls.Add(this.txtAgentXMLLink);
            this.radPageViewSetup.Controls.Add(this.radLabel4);
            this.radPageViewSetup.Controls.Add(this.lblOuterSystemType);
            this.radPageViewSetup.Controls.Add(this.radLabel3);
            this.radPageViewSetup.Controls.Add(this.radLabel1);
            this.radPageViewSetup.Controls.Add(this.radLabel2);
            this.radPageViewSetup.Controls.Add(this.Label7);
            this.radPageViewSetup.Controls.Add(this.Label13);
            this.radPageViewSetup.Controls.Add(this.label26);
            this.radPageViewSetup.Controls.Add(this.lblOuterPlandentPassword);
            this.radPageViewSetup.Controls.Add(this.lblOuterPlandentRemoteEnd);
            this.radPageViewSetup.Controls.Add(this.lblOuterPlandentUser);
            this.radPageViewSetup.Controls.Add(this.label19);
            this.radPageViewSetup.Controls.Add(this.label18);
            this.radPageViewSetup.Controls.Add(this.label17);
            this.radPageViewSetup.Image = global::jalvano.Properties.Resources.Setup;
            this.radPageViewSetup.ItemSize = new System.Drawing.SizeF(101F, 117F);
            this.radPageViewSetup.Location = new System.Drawing.Point(110, 10);
            this.radPageViewSetup.Name = "radPageViewSetup";
            this.radPageViewSetup.Size = new System.Drawing.Size(879, 679);
            this.radPageViewSetup.Text = "Setup";
            // 
            // lblSMSQuota
            // 
            this.lblSMSQuota.Location = new System.Drawing.Point(249, 514);
            this.lblSMSQuota.Name = "lblSMSQuota";
            this.lblSMSQuota.Size = new System.Drawing.Size(136, 18);
            this.lblSMSQuota.TabIndex = 183;
            this.lblSMSQuota.Text = "SMS Gateway Daily Quota";
            this.lblSMSQuota.Visible = false;
            // 
            // txtSMSQuota
            // 
            this.txtSMSQuota.Location = new System.Drawing.Point(249, 535);
            this.txtSMSQuota.MaxLength = 50;
            this.txtSMSQuota.Name = "txtSMSQuota";
            this.txtSMSQuota.Size = new System.Drawing.Size(182, 20);
            this.txtSMSQuota.TabIndex = 182;
            this.txtSMSQuota.Visible = false;
            // 
            // chkSMSAllowUrl
            // 
            this.chkSMSAllowUrl.Location = new System.Drawing.Point(11, 459);
            this.chkSMSAllowUrl.Name = "chkSMSAllowUrl";
            this.chkSMSAllowUrl.Size = new System.Drawing.Size(165, 18);
            this.chkSMSAllowUrl.TabIndex = 179;
            this.chkSMSAllowUrl.Text = "Allow URLs in SMS messages";
            // 
            // radHistoryButton
            // 
            this.radHistoryButton.Location = new System.Drawing.Point(25, 544);
            this.radHistoryButton.Name = "radHistoryButton";
            this.radHistoryButton.Size = new System.Drawing.Size(110, 24);
            this.radHistoryButton.TabIndex = 181;
            this.radHistoryButton.Text = "Show history";
            this.radHistoryButton.Click += new System.EventHandler(this.radHistoryButton_click);
            // 
            // radLabel9
            // 
            this.radLabel9.ForeColor = System.Drawing.Color.Red;
            this.radLabel9.Location = new System.Drawing.Point(25, 520);
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.Size = new System.Drawing.Size(61, 18);
            this.radLabel9.TabIndex = 180;
            this.radLabel9.Text = "Tidspunkt: ";
            // 
            // radLabel8
            // 
            this.radLabel8.ForeColor = System.Drawing.Color.Red;
            this.radLabel8.Location = new System.Drawing.Point(25, 490);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(88, 18);
            this.radLabel8.TabIndex = 179;
            this.radLabel8.Text = "Sidst ændret af: ";
            // 
            // radCheckBoxAnonymous
            // 
            this.radCheckBoxAnonymous.Location = new System.Drawing.Point(10, 435);
            this.radCheckBoxAnonymous.Name = "radCheckBoxAnonymous";
            this.radCheckBoxAnonymous.Size = new System.Drawing.Size(201, 18);
            this.radCheckBoxAnonymous.TabIndex = 178;
            this.radCheckBoxAnonymous.Text = "Anonymisering af indgående opkald";
            this.radCheckBoxAnonymous.Click += new System.EventHandler(this.radCheckBoxAnonymous_Clicked);
            // 
            // lblCerillion
            // 
            this.lblCerillion.Location = new System.Drawing.Point(487, 427);
            this.lblCerillion.Name = "lblCerillion";
            this.lblCerillion.Size = new System.Drawing.Size(128, 18);
            this.lblCerillion.TabIndex = 177;
            this.lblCerillion.Text = "Cerillion Access Number";
            this.lblCerillion.Visible = false;
            // 
            // tbCerillion
            // 
            this.tbCerillion.Location = new System.Drawing.Point(487, 448);
            this.tbCerillion.MaxLength = 50;
            this.tbCerillion.Name = "tbCerillion";
            this.tbCerillion.Size = new System.Drawing.Size(182, 20);
            this.tbCerillion.TabIndex = 148;
            this.tbCerillion.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleRole = accessibleRoleVar2;
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.radDropDownSMSGatewayPriceLists);
            this.groupBox1.HeaderText = "SMS Gateway Pricelist";
            this.groupBox1.Location = new System.Drawing.Point(236, 427);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(214, 81);
            this.groupBox1.TabIndex = 175;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SMS Gateway Pricelist";
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(13, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(179, 18);
            this.label2.TabIndex = 176;
            this.label2.Text = "Price list will change after 24 hours";
            // 
            // radDropDownSMSGatewayPriceLists
            // 
            this.radDropDownSMSGatewayPriceLists.AutoCompleteDisplayMember = null;
            this.radDropDownSMSGatewayPriceLists.AutoCompleteValueMember = null;
            this.radDropDownSMSGatewayPriceLists.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownSMSGatewayPriceLists.EnableMouseWheel = false;
            this.radDropDownSMSGatewayPriceLists.Location = new System.Drawing.Point(13, 41);
            this.radDropDownSMSGatewayPriceLists.MinimumSize = new System.Drawing.Size(45, 20);
            this.radDropDownSMSGatewayPriceLists.Name = "radDropDownSMSGatewayPriceLists";
            this.radDropDownSMSGatewayPriceLists.Size = new System.Drawing.Size(182, 20);
            this.radDropDownSMSGatewayPriceLists.TabIndex = 150;
            // 
            // chkShowIncomingNumbersInStatistics
            // 
            this.chkShowIncomingNumbersInStatistics.Location = new System.Drawing.Point(10, 411);
            this.chkShowIncomingNumbersInStatistics.Name = "chkShowIncomingNumbersInStatistics";
            this.chkShowIncomingNumbersInStatistics.Size = new System.Drawing.Size(202, 18);
            this.chkShowIncomingNumbersInStatistics.TabIndex = 123;
            this.chkShowIncomingNumbersInStatistics.Text = "Show incoming numbers in statistics";
            // 
            // chkLimitInboundLines
            // 
            this.chkLimitInboundLines.Location = new System.Drawing.Point(10, 387);
            this.chkLimitInboundLines.Name = "chkLimitInboundLines";
            this.chkLimitInboundLines.Size = new System.Drawing.Size(181, 18);
            this.chkLimitInboundLines.TabIndex = 122;
            this.chkLimitInboundLines.Text = "Limit inbound lines at peak time";
            // 
            // clearParentCompany
            // 
            this.clearParentCompany.Image = global::jalvano.Properties.Resources.Cancel_Delete_16;
            this.clearParentCompany.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.clearParentCompany.Location = new System.Drawing.Point(647, 352);
            this.clearParentCompany.Name = "clearParentCompany";
            this.clearParentCompany.Size = new System.Drawing.Size(22, 22);
            this.clearParentCompany.TabIndex = 168;
            this.clearParentCompany.Visible = false;
            this.clearParentCompany.Click += new System.EventHandler(this.radButton1_Click);
            // 
            // radParentCompanyCombo
            // 
            this.radParentCompanyCombo.AllowResizeDropDown = true;
            this.radParentCompanyCombo.ControlSize = new System.Drawing.Size(1, 1);
            this.radParentCompanyCombo.DropDownControl = null;
            this.radParentCompanyCombo.DropSize = new System.Drawing.Size(310, 350);
            this.radParentCompanyCombo.EnableMouseWheel = false;
            this.radParentCompanyCombo.Location = new System.Drawing.Point(487, 353);
            this.radParentCompanyCombo.MinimumSize = new System.Drawing.Size(45, 20);
            this.radParentCompanyCombo.Name = "radParentCompanyCombo";
            this.radParentCompanyCombo.SelectedItem = null;
            this.radParentCompanyCombo.Size = new System.Drawing.Size(153, 20);
            this.radParentCompanyCombo.TabIndex = 146;
            this.radParentCompanyCombo.Text = "radCompanyCombo1";
            this.radParentCompanyCombo.Visible = false;
            // 
            // parentCompanyLabel
            // 
            this.parentCompanyLabel.Location = new System.Drawing.Point(487, 332);
            this.parentCompanyLabel.Name = "parentCompanyLabel";
            this.parentCompanyLabel.Size = new System.Drawing.Size(89, 18);
            this.parentCompanyLabel.TabIndex = 166;
            this.parentCompanyLabel.Text = "Parent Company";
            this.parentCompanyLabel.Visible = false;
            // 
            // chkShowMobileExtension
            // 
            this.chkShowMobileExtension.Location = new System.Drawing.Point(10, 315);
            this.chkShowMobileExtension.Name = "chkShowMobileExtension";
            this.chkShowMobileExtension.Size = new System.Drawing.Size(136, 18);
            this.chkShowMobileExtension.TabIndex = 119;
            this.chkShowMobileExtension.Text = "Show mobile extension";
            // 
            // chkNoSubscriptionUpdatesEmails
            // 
            this.chkNoSubscriptionUpdatesEmails.Location = new System.Drawing.Point(10, 243);
            this.chkNoSubscriptionUpdatesEmails.Name = "chkNoSubscriptionUpdatesEmails";
            this.chkNoSubscriptionUpdatesEmails.Size = new System.Drawing.Size(180, 18);
            this.chkNoSubscriptionUpdatesEmails.TabIndex = 116;
            this.chkNoSubscriptionUpdatesEmails.Text = "No Subscription Updates Emails";
            // 
            // chkEnableChannelSpy
            // 
            this.chkEnableChannelSpy.Location = new System.Drawing.Point(10, 363);
            this.chkEnableChannelSpy.Name = "chkEnableChannelSpy";
            this.chkEnableChannelSpy.Size = new System.Drawing.Size(114, 18);
            this.chkEnableChannelSpy.TabIndex = 121;
            this.chkEnableChannelSpy.Text = "Enable Channelspy";
            // 
            // chkEnableMobileCIDEverywhere
            // 
            this.chkEnableMobileCIDEverywhere.Location = new System.Drawing.Point(10, 339);
            this.chkEnableMobileCIDEverywhere.Name = "chkEnableMobileCIDEverywhere";
            this.chkEnableMobileCIDEverywhere.Size = new System.Drawing.Size(163, 18);
            this.chkEnableMobileCIDEverywhere.TabIndex = 120;
            this.chkEnableMobileCIDEverywhere.Text = "EnableMobileCIDEverywhere";
            // 
            // chkEnableNameMobileToLocal
            // 
            this.chkEnableNameMobileToLocal.Location = new System.Drawing.Point(10, 291);
            this.chkEnableNameMobileToLocal.Name = "chkEnableNameMobileToLocal";
            this.chkEnableNameMobileToLocal.Size = new System.Drawing.Size(156, 18);
            this.chkEnableNameMobileToLocal.TabIndex = 118;
            this.chkEnableNameMobileToLocal.Text = "EnableNameMobileToLocal";
            // 
            // chkEnableCIDLocalToMobile
            // 
            this.chkEnableCIDLocalToMobile.Location = new System.Drawing.Point(10, 267);
            this.chkEnableCIDLocalToMobile.Name = "chkEnableCIDLocalToMobile";
            this.chkEnableCIDLocalToMobile.Size = new System.Drawing.Size(145, 18);
            this.chkEnableCIDLocalToMobile.TabIndex = 117;
            this.chkEnableCIDLocalToMobile.Text = "EnableCIDLocalToMobile";
            // 
            // lblExternalCompanyId
            // 
            this.lblExternalCompanyId.Location = new System.Drawing.Point(487, 379);
            this.lblExternalCompanyId.Name = "lblExternalCompanyId";
            this.lblExternalCompanyId.Size = new System.Drawing.Size(141, 18);
            this.lblExternalCompanyId.TabIndex = 160;
            this.lblExternalCompanyId.Text = "External Company Number";
            // 
            // txtExternalCompanyId
            // 
            this.txtExternalCompanyId.Location = new System.Drawing.Point(487, 401);
            this.txtExternalCompanyId.MaxLength = 50;
            this.txtExternalCompanyId.Name = "txtExternalCompanyId";
            this.txtExternalCompanyId.Size = new System.Drawing.Size(182, 20);
            this.txtExternalCompanyId.TabIndex = 147;
            // 
            // chkSendUsageWarningEmail
            // 
            this.chkSendUsageWarningEmail.Location = new System.Drawing.Point(10, 219);
            this.chkSendUsageWarningEmail.Name = "chkSendUsageWarningEmail";
            this.chkSendUsageWarningEmail.Size = new System.Drawing.Size(160, 18);
            this.chkSendUsageWarningEmail.TabIndex = 115;
            this.chkSendUsageWarningEmail.Text = "Send Usage Warning Emails";
            // 
            // rddlDefaultDepartment
            // 
            this.rddlDefaultDepartment.AutoCompleteDisplayMember = null;
            this.rddlDefaultDepartment.AutoCompleteValueMember = null;
            this.rddlDefaultDepartment.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.rddlDefaultDepartment.EnableMouseWheel = false;
            this.rddlDefaultDepartment.Location = new System.Drawing.Point(487, 306);
            this.rddlDefaultDepartment.MinimumSize = new System.Drawing.Size(45, 20);
            this.rddlDefaultDepartment.Name = "rddlDefaultDepartment";
            this.rddlDefaultDepartment.Size = new System.Drawing.Size(182, 20);
            this.rddlDefaultDepartment.TabIndex = 145;
            // 
            // rlDefaultDepartment
            // 
            this.rlDefaultDepartment.Location = new System.Drawing.Point(487, 285);
            this.rlDefaultDepartment.Name = "rlDefaultDepartment";
            this.rlDefaultDepartment.Size = new System.Drawing.Size(105, 18);
            this.rlDefaultDepartment.TabIndex = 157;
            this.rlDefaultDepartment.Text = "Default Department";
            // 
            // chkIsMigrated
            // 
            this.chkIsMigrated.Location = new System.Drawing.Point(10, 195);
            this.chkIsMigrated.Name = "chkIsMigrated";
            this.chkIsMigrated.Size = new System.Drawing.Size(117, 18);
            this.chkIsMigrated.TabIndex = 114;
            this.chkIsMigrated.Text = "Migrated Customer";
            // 
            // chkShowDNDandBusyonBLF
            // 
            this.chkShowDNDandBusyonBLF.Location = new System.Drawing.Point(10, 171);
            this.chkShowDNDandBusyonBLF.Name = "chkShowDNDandBusyonBLF";
            this.chkShowDNDandBusyonBLF.Size = new System.Drawing.Size(160, 18);
            this.chkShowDNDandBusyonBLF.TabIndex = 113;
            this.chkShowDNDandBusyonBLF.Text = "Show DND and Busy on BLF";
            // 
            // radDropDownCallRatesInternationalPriceList
            // 
            this.radDropDownCallRatesInternationalPriceList.AutoCompleteDisplayMember = null;
            this.radDropDownCallRatesInternationalPriceList.AutoCompleteValueMember = null;
            this.radDropDownCallRatesInternationalPriceList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownCallRatesInternationalPriceList.EnableMouseWheel = false;
            this.radDropDownCallRatesInternationalPriceList.Location = new System.Drawing.Point(487, 212);
            this.radDropDownCallRatesInternationalPriceList.MinimumSize = new System.Drawing.Size(45, 20);
            this.radDropDownCallRatesInternationalPriceList.Name = "radDropDownCallRatesInternationalPriceList";
            this.radDropDownCallRatesInternationalPriceList.Size = new System.Drawing.Size(182, 20);
            this.radDropDownCallRatesInternationalPriceList.TabIndex = 139;
            // 
            // rlCallSalesRatesInternational
            // 
            this.rlCallSalesRatesInternational.Location = new System.Drawing.Point(487, 191);
            this.rlCallSalesRatesInternational.Name = "rlCallSalesRatesInternational";
            this.rlCallSalesRatesInternational.Size = new System.Drawing.Size(190, 18);
            this.rlCallSalesRatesInternational.TabIndex = 150;
            this.rlCallSalesRatesInternational.Text = "Call rates International sales price list";
            // 
            // chkDisableDNDFromApps
            // 
            this.chkDisableDNDFromApps.Location = new System.Drawing.Point(10, 147);
            this.chkDisableDNDFromApps.Name = "chkDisableDNDFromApps";
            this.chkDisableDNDFromApps.Size = new System.Drawing.Size(142, 18);
            this.chkDisableDNDFromApps.TabIndex = 112;
            this.chkDisableDNDFromApps.Text = "Disable DND From Apps";
            // 
            // radDropDownCallRatesNationalPriceList
            // 
            this.radDropDownCallRatesNationalPriceList.AutoCompleteDisplayMember = null;
            this.radDropDownCallRatesNationalPriceList.AutoCompleteValueMember = null;
            this.radDropDownCallRatesNationalPriceList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownCallRatesNationalPriceList.EnableMouseWheel = false;
            this.radDropDownCallRatesNationalPriceList.Location = new System.Drawing.Point(487, 165);
            this.radDropDownCallRatesNationalPriceList.MinimumSize = new System.Drawing.Size(45, 20);
            this.radDropDownCallRatesNationalPriceList.Name = "radDropDownCallRatesNationalPriceList";
            this.radDropDownCallRatesNationalPriceList.Size = new System.Drawing.Size(182, 20);
            this.radDropDownCallRatesNationalPriceList.TabIndex = 137;
            // 
            // cmbOuterSystemType
            // 
            this.cmbOuterSystemType.AutoCompleteDisplayMember = null;
            this.cmbOuterSystemType.AutoCompleteValueMember = null;
            this.cmbOuterSystemType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cmbOuterSystemType.EnableMouseWheel = false;
            radListDataItem4.Text = "Plandent";
            radListDataItem5.Text = "Xmo";
            this.cmbOuterSystemType.Items.Add(radListDataItem3);
            this.cmbOuterSystemType.Items.Add(radListDataItem4);
            this.cmbOuterSystemType.Items.Add(radListDataItem5);
            this.cmbOuterSystemType.Location = new System.Drawing.Point(249, 259);
            this.cmbOuterSystemType.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbOuterSystemType.Name = "cmbOuterSystemType";
            this.cmbOuterSystemType.Size = new System.Drawing.Size(182, 20);
            this.cmbOuterSystemType.TabIndex = 140;
            this.cmbOuterSystemType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cmbOuterSystemType_SelectedIndexChanged);
            // 
            // radDropDownSubscriptionContract
            // 
            this.radDropDownSubscriptionContract.AutoCompleteDisplayMember = null;
            this.radDropDownSubscriptionContract.AutoCompleteValueMember = null;
            this.radDropDownSubscriptionContract.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownSubscriptionContract.EnableMouseWheel = false;
            this.radDropDownSubscriptionContract.Location = new System.Drawing.Point(487, 259);
            this.radDropDownSubscriptionContract.MinimumSize = new System.Drawing.Size(45, 20);
            this.radDropDownSubscriptionContract.Name = "radDropDownSubscriptionContract";
            this.radDropDownSubscriptionContract.Size = new System.Drawing.Size(182, 20);
            this.radDropDownSubscriptionContract.TabIndex = 144;
            // 
            // cmbEconomic
            // 
            this.cmbEconomic.AutoCompleteDisplayMember = null;
            this.cmbEconomic.AutoCompleteValueMember = null;
            this.cmbEconomic.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cmbEconomic.EnableMouseWheel = false;
            this.cmbEconomic.Location = new System.Drawing.Point(249, 24);
            this.cmbEconomic.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbEconomic.Name = "cmbEconomic";
            this.cmbEconomic.Size = new System.Drawing.Size(182, 20);
            this.cmbEconomic.TabIndex = 130;
            this.cmbEconomic.SelectedValueChanged += new System.EventHandler(this.cmbEconomic_SelectedValueChanged);
            // 
            // radDropDownDiscount
            // 
            this.radDropDownDiscount.AutoCompleteDisplayMember = null;
            this.radDropDownDiscount.AutoCompleteValueMember = null;
            this.radDropDownDiscount.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownDiscount.EnableMouseWheel = false;
            this.radDropDownDiscount.Location = new System.Drawing.Point(249, 212);
            this.radDropDownDiscount.MinimumSize = new System.Drawing.Size(45, 20);
            this.radDropDownDiscount.Name = "radDropDownDiscount";
            this.radDropDownDiscount.Size = new System.Drawing.Size(182, 20);
            this.radDropDownDiscount.TabIndex = 138;
            // 
            // radDropDownCallPrice
            // 
            this.radDropDownCallPrice.AutoCompleteDisplayMember = null;
            this.radDropDownCallPrice.AutoCompleteValueMember = null;
            this.radDropDownCallPrice.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownCallPrice.EnableMouseWheel = false;
            this.radDropDownCallPrice.Location = new System.Drawing.Point(249, 165);
            this.radDropDownCallPrice.MinimumSize = new System.Drawing.Size(45, 20);
            this.radDropDownCallPrice.Name = "radDropDownCallPrice";
            this.radDropDownCallPrice.Size = new System.Drawing.Size(182, 20);
            this.radDropDownCallPrice.TabIndex = 136;
            // 
            // chkNoOutgoing
            // 
            this.chkNoOutgoing.Location = new System.Drawing.Point(10, 3);
            this.chkNoOutgoing.Name = "chkNoOutgoing";
            this.chkNoOutgoing.Size = new System.Drawing.Size(86, 18);
            this.chkNoOutgoing.TabIndex = 106;
            this.chkNoOutgoing.Text = "No Outgoing";
            // 
            // txtCalllimit
            // 
            this.txtCalllimit.Location = new System.Drawing.Point(379, 118);
            this.txtCalllimit.Name = "txtCalllimit";
            this.txtCalllimit.Size = new System.Drawing.Size(52, 20);
            this.txtCalllimit.TabIndex = 134;
            this.txtCalllimit.Text = "300";
            this.txtCalllimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chkChanges
            // 
            this.chkChanges.Location = new System.Drawing.Point(10, 27);
            this.chkChanges.Name = "chkChanges";
            this.chkChanges.Size = new System.Drawing.Size(63, 18);
            this.chkChanges.TabIndex = 107;
            this.chkChanges.Text = "Changes";
            // 
            // txtTimeZone
            // 
            this.txtTimeZone.Location = new System.Drawing.Point(487, 24);
            this.txtTimeZone.Name = "txtTimeZone";
            this.txtTimeZone.Size = new System.Drawing.Size(182, 20);
            this.txtTimeZone.TabIndex = 131;
            // 
            // txtnumberoflines
            // 
            this.txtnumberoflines.Location = new System.Drawing.Point(249, 118);
            this.txtnumberoflines.Name = "txtnumberoflines";
            this.txtnumberoflines.Size = new System.Drawing.Size(84, 20);
            this.txtnumberoflines.TabIndex = 133;
            this.txtnumberoflines.Text = "0";
            this.txtnumberoflines.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chkDowngrademobiles
            // 
            this.chkDowngrademobiles.Location = new System.Drawing.Point(10, 51);
            this.chkDowngrademobiles.Name = "chkDowngrademobiles";
            this.chkDowngrademobiles.Size = new System.Drawing.Size(121, 18);
            this.chkDowngrademobiles.TabIndex = 108;
            this.chkDowngrademobiles.Text = "Downgrade Mobiles";
            // 
            // txtOuterPlandentPassword
            // 
            this.txtOuterPlandentPassword.Location = new System.Drawing.Point(249, 401);
            this.txtOuterPlandentPassword.Name = "txtOuterPlandentPassword";
            this.txtOuterPlandentPassword.Size = new System.Drawing.Size(182, 20);
            this.txtOuterPlandentPassword.TabIndex = 143;
            this.txtOuterPlandentPassword.Visible = false;
            // 
            // txtOuterPlandentRemoteEnd
            // 
            this.txtOuterPlandentRemoteEnd.Location = new System.Drawing.Point(249, 306);
            this.txtOuterPlandentRemoteEnd.Name = "txtOuterPlandentRemoteEnd";
            this.txtOuterPlandentRemoteEnd.Size = new System.Drawing.Size(182, 20);
            this.txtOuterPlandentRemoteEnd.TabIndex = 141;
            this.txtOuterPlandentRemoteEnd.Visible = false;
            // 
            // txtOuterPlandentUser
            // 
            this.txtOuterPlandentUser.Location = new System.Drawing.Point(249, 353);
            this.txtOuterPlandentUser.Name = "txtOuterPlandentUser";
            this.txtOuterPlandentUser.Size = new System.Drawing.Size(182, 20);
            this.txtOuterPlandentUser.TabIndex = 142;
            this.txtOuterPlandentUser.Visible = false;
            // 
            // txtWebInterfaceKey
            // 
            this.txtWebInterfaceKey.Location = new System.Drawing.Point(487, 118);
            this.txtWebInterfaceKey.Name = "txtWebInterfaceKey";
            this.txtWebInterfaceKey.Size = new System.Drawing.Size(182, 20);
            this.txtWebInterfaceKey.TabIndex = 135;
            // 
            // chkFixnetMobilesFree
            // 
            this.chkFixnetMobilesFree.Location = new System.Drawing.Point(10, 75);
            this.chkFixnetMobilesFree.Name = "chkFixnetMobilesFree";
            this.chkFixnetMobilesFree.Size = new System.Drawing.Size(112, 18);
            this.chkFixnetMobilesFree.TabIndex = 109;
            this.chkFixnetMobilesFree.Text = "Fixnet Mobile Free";
            // 
            // chkUseroverwriteExtension
            // 
            this.chkUseroverwriteExtension.Location = new System.Drawing.Point(10, 99);
            this.chkUseroverwriteExtension.Name = "chkUseroverwriteExtension";
            this.chkUseroverwriteExtension.Size = new System.Drawing.Size(139, 18);
            this.chkUseroverwriteExtension.TabIndex = 110;
            this.chkUseroverwriteExtension.Text = "Use overwrite extension";
            // 
            // chkNoPickupFkeys
            // 
            this.chkNoPickupFkeys.Location = new System.Drawing.Point(10, 123);
            this.chkNoPickupFkeys.Name = "chkNoPickupFkeys";
            this.chkNoPickupFkeys.Size = new System.Drawing.Size(103, 18);
            this.chkNoPickupFkeys.TabIndex = 111;
            this.chkNoPickupFkeys.Text = "No Pickup FKeys";
            // 
            // txtAgentXMLLink
            // 
            this.txtAgentXMLLink.Location = new System.Drawing.Point(249, 71);
            this.txtAgentXMLLink.Name = "txtAgentXMLLink";
            this.txtAgentXMLLink.Size = new System.Drawing.Size(420, 20);
            this.txtAgentXMLLink.TabIndex = 132;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(487, 144);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(142, 18);
            this.radLabel4.TabIndex = 149;
            this.radLabel4.Text = "Call rates National price list";
            // 
            // lblOuterSystemType
            // 
            this.lblOuterSystemType.Location = new System.Drawing.Point(249, 238);
            this.lblOuterSystemType.Name = "lblOuterSystemType";
            this.lblOuterSystemType.Size = new System.Drawing.Size(101, 18);
            this.lblOuterSystemType.TabIndex = 146;
            this.lblOuterSystemType.Text = "Outer System Type";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(487, 238);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(114, 18);
            this.radLabel3.TabIndex = 146;
            this.radLabel3.Text = "Subscription Contract";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(249, 144);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(52, 18);
            this.radLabel1.TabIndex = 140;
            this.radLabel1.Text = "Call Price";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(249, 191);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(50, 18);
            this.radLabel2.TabIndex = 144;
            this.radLabel2.Text = "Discount";
            // 
            // Label7
            // 
            this.Label7.Location = new System.Drawing.Point(379, 97);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(52, 18);
            this.Label7.TabIndex = 108;
            this.Label7.Text = "Call Limit";
            // 
            // Label13
            // 
            this.Label13.Location = new System.Drawing.Point(249, 3);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(93, 18);
            this.Label13.TabIndex = 116;
            this.Label13.Text = "Economic System";
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(249, 97);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(89, 18);
            this.label26.TabIndex = 132;
            this.label26.Text = "Number of Lines";
            // 
            // lblOuterPlandentPassword
            // 
            this.lblOuterPlandentPassword.Location = new System.Drawing.Point(249, 379);
            this.lblOuterPlandentPassword.Name = "lblOuterPlandentPassword";
            this.lblOuterPlandentPassword.Size = new System.Drawing.Size(111, 18);
            this.lblOuterPlandentPassword.TabIndex = 129;
            this.lblOuterPlandentPassword.Text = "Outer User Password";
            this.lblOuterPlandentPassword.Visible = false;
            // 
            // lblOuterPlandentRemoteEnd
            // 
            this.lblOuterPlandentRemoteEnd.Location = new System.Drawing.Point(249, 285);
            this.lblOuterPlandentRemoteEnd.Name = "lblOuterPlandentRemoteEnd";
            this.lblOuterPlandentRemoteEnd.Size = new System.Drawing.Size(99, 18);
            this.lblOuterPlandentRemoteEnd.TabIndex = 129;
            this.lblOuterPlandentRemoteEnd.Text = "Outer Remote End";
            this.lblOuterPlandentRemoteEnd.Visible = false;
            // 
            // lblOuterPlandentUser
            // 
            this.lblOuterPlandentUser.Location = new System.Drawing.Point(249, 332);
            this.lblOuterPlandentUser.Name = "lblOuterPlandentUser";
            this.lblOuterPlandentUser.Size = new System.Drawing.Size(93, 18);
            this.lblOuterPlandentUser.TabIndex = 129;
            this.lblOuterPlandentUser.Text = "Outer User Name";
            this.lblOuterPlandentUser.Visible = false;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(487, 97);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(97, 18);
            this.label19.TabIndex = 129;
            this.label19.Text = "Web Interface Key";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(487, 3);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(59, 18);
            this.label18.TabIndex = 124;
            this.label18.Text = "Time Zone";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(249, 50);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(85, 18);
            this.label17.TabIndex = 126;
            this.label17.Text = "Agent XML Link";
            // 
            // radPageViewCalendar
            // 
            this.radPageViewCalendar.Controls.Add(this.PanelOutlook);
            this.radPageViewCalendar.Controls.Add(this.PanelOffice365);
            this.radPageViewCalendar.Controls.Add(this.PanelGoogleTokens);
            this.radPageViewCalendar.Controls.Add(this.ClearBlacklistButton);
            this.radPageViewCalendar.Controls.Add(this.cmbCalendar);
            this.radPageViewCalendar.Controls.Add(this.label23);
            this.radPageViewCalendar.Image = global::jalvano.Properties.Resources.Calender;
            this.radPageViewCalendar.ItemSize = new System.Drawing.SizeF(101F, 117F);
            this.radPageViewCalendar.Location = new System.Drawing.Point(110, 10);
            this.radPageViewCalendar.Name = "radPageViewCalendar";
            this.radPageViewCalendar.Size = new System.Drawing.Size(879, 679);
            this.radPageViewCalendar.Text = "Calendar";
            // 
            // PanelOutlook
            // 
            this.PanelOutlook.Controls.Add(this.btnTestConnection);
            this.PanelOutlook.Controls.Add(this.txtOutlookServer);
            this.PanelOutlook.Controls.Add(this.txtOutlookPassword);
            this.PanelOutlook.Controls.Add(this.txtOutlookUser);
            this.PanelOutlook.Controls.Add(this.lblExample1);
            this.PanelOutlook.Controls.Add(this.lblServer);
            this.PanelOutlook.Controls.Add(this.label25);
            this.PanelOutlook.Controls.Add(this.label24);
            this.PanelOutlook.Controls.Add(this.txtOutlookEventsLogin);
            this.PanelOutlook.Controls.Add(this.label27);
            this.PanelOutlook.Location = new System.Drawing.Point(3, 40);
            this.PanelOutlook.Name = "PanelOutlook";
            this.PanelOutlook.Size = new System.Drawing.Size(571, 358);
            this.PanelOutlook.TabIndex = 130;
            this.PanelOutlook.Visible = false;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(115, 174);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(133, 21);
            this.btnTestConnection.TabIndex = 5;
            this.btnTestConnection.Text = "Test Connection";
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // txtOutlookServer
            // 
            this.txtOutlookServer.Location = new System.Drawing.Point(115, 18);
            this.txtOutlookServer.Name = "txtOutlookServer";
            this.txtOutlookServer.Size = new System.Drawing.Size(453, 20);
            this.txtOutlookServer.TabIndex = 2;
            // 
            // txtOutlookPassword
            // 
            this.txtOutlookPassword.Location = new System.Drawing.Point(115, 101);
            this.txtOutlookPassword.Name = "txtOutlookPassword";
            this.txtOutlookPassword.PasswordChar = '*';
            this.txtOutlookPassword.Size = new System.Drawing.Size(216, 20);
            this.txtOutlookPassword.TabIndex = 4;
            // 
            // txtOutlookUser
            // 
            this.txtOutlookUser.Location = new System.Drawing.Point(115, 75);
            this.txtOutlookUser.Name = "txtOutlookUser";
            this.txtOutlookUser.Size = new System.Drawing.Size(216, 20);
            this.txtOutlookUser.TabIndex = 3;
            // 
            // lblExample1
            // 
            this.lblExample1.Location = new System.Drawing.Point(115, 44);
            this.lblExample1.Name = "lblExample1";
            this.lblExample1.Size = new System.Drawing.Size(349, 18);
            this.lblExample1.TabIndex = 24;
            this.lblExample1.Text = "Ex. : https://machinename.domain.contoso.com/EWS/Exchange.asmx";
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(13, 18);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(23, 18);
            this.lblServer.TabIndex = 6;
            this.lblServer.Text = "Uri:";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(13, 102);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(56, 18);
            this.label25.TabIndex = 4;
            this.label25.Text = "Password:";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(13, 75);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(59, 18);
            this.label24.TabIndex = 2;
            this.label24.Text = "Username:";
            // 
            // txtOutlookEventsLogin
            // 
            this.txtOutlookEventsLogin.Location = new System.Drawing.Point(115, 127);
            this.txtOutlookEventsLogin.Name = "txtOutlookEventsLogin";
            this.txtOutlookEventsLogin.Size = new System.Drawing.Size(216, 20);
            this.txtOutlookEventsLogin.TabIndex = 1;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(13, 127);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(59, 18);
            this.label27.TabIndex = 3;
            this.label27.Text = "Test Email:";
            // 
            // PanelOffice365
            // 
            this.PanelOffice365.Controls.Add(this.BtnOfficeTestConnection);
            this.PanelOffice365.Controls.Add(this.TextboxOfficeEventsLogin);
            this.PanelOffice365.Controls.Add(this.label28);
            this.PanelOffice365.Controls.Add(this.lblTenant);
            this.PanelOffice365.Controls.Add(this.BtnRequestTenantID);
            this.PanelOffice365.Controls.Add(this.TextboxTenantID);
            this.PanelOffice365.Location = new System.Drawing.Point(3, 40);
            this.PanelOffice365.Name = "PanelOffice365";
            this.PanelOffice365.Size = new System.Drawing.Size(571, 134);
            this.PanelOffice365.TabIndex = 136;
            this.PanelOffice365.Visible = false;
            // 
            // BtnOfficeTestConnection
            // 
            this.BtnOfficeTestConnection.Location = new System.Drawing.Point(115, 101);
            this.BtnOfficeTestConnection.Name = "BtnOfficeTestConnection";
            this.BtnOfficeTestConnection.Size = new System.Drawing.Size(133, 21);
            this.BtnOfficeTestConnection.TabIndex = 4;
            this.BtnOfficeTestConnection.Text = "Test Connection";
            this.BtnOfficeTestConnection.Click += new System.EventHandler(this.BtnOfficeTestConnection_Click);
            // 
            // TextboxOfficeEventsLogin
            // 
            this.TextboxOfficeEventsLogin.Location = new System.Drawing.Point(115, 15);
            this.TextboxOfficeEventsLogin.Name = "TextboxOfficeEventsLogin";
            this.TextboxOfficeEventsLogin.Size = new System.Drawing.Size(272, 20);
            this.TextboxOfficeEventsLogin.TabIndex = 1;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(13, 15);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(59, 18);
            this.label28.TabIndex = 4;
            this.label28.Text = "Test Email:";
            // 
            // lblTenant
            // 
            this.lblTenant.Location = new System.Drawing.Point(13, 43);
            this.lblTenant.Name = "lblTenant";
            this.lblTenant.Size = new System.Drawing.Size(53, 18);
            this.lblTenant.TabIndex = 2;
            this.lblTenant.Text = "TenantId:";
            // 
            // BtnRequestTenantID
            // 
            this.BtnRequestTenantID.Location = new System.Drawing.Point(403, 43);
            this.BtnRequestTenantID.Name = "BtnRequestTenantID";
            this.BtnRequestTenantID.Size = new System.Drawing.Size(133, 21);
            this.BtnRequestTenantID.TabIndex = 3;
            this.BtnRequestTenantID.Text = "Request TenantID";
            this.BtnRequestTenantID.Click += new System.EventHandler(this.BtnRequestTenantID_Click);
            // 
            // TextboxTenantID
            // 
            this.TextboxTenantID.Location = new System.Drawing.Point(115, 43);
            this.TextboxTenantID.Name = "TextboxTenantID";
            this.TextboxTenantID.Size = new System.Drawing.Size(272, 20);
            this.TextboxTenantID.TabIndex = 2;
            // 
            // PanelGoogleTokens
            // 
            this.PanelGoogleTokens.Controls.Add(this.label1);
            this.PanelGoogleTokens.Controls.Add(this.gridViewGoogleTokens);
            this.PanelGoogleTokens.Location = new System.Drawing.Point(0, 40);
            this.PanelGoogleTokens.Name = "PanelGoogleTokens";
            this.PanelGoogleTokens.Size = new System.Drawing.Size(817, 425);
            this.PanelGoogleTokens.TabIndex = 135;
            this.PanelGoogleTokens.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 18);
            this.label1.TabIndex = 20;
            this.label1.Text = "trns_HowToGoogleSynch";
            // 
            // gridViewGoogleTokens
            // 
            this.gridViewGoogleTokens.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.gridViewGoogleTokens.Location = new System.Drawing.Point(10, 62);
            // 
            // 
            // 
            this.gridViewGoogleTokens.MasterTemplate.AllowDragToGroup = false;
            this.gridViewGoogleTokens.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.gridViewGoogleTokens.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.gridViewGoogleTokens.Name = "gridViewGoogleTokens";
            this.gridViewGoogleTokens.ReadOnly = true;
            this.gridViewGoogleTokens.ShowGroupPanel = false;
            this.gridViewGoogleTokens.Size = new System.Drawing.Size(804, 360);
            this.gridViewGoogleTokens.TabIndex = 19;
            this.gridViewGoogleTokens.ThemeName = "ControlDefault";
            // 
            // ClearBlacklistButton
            // 
            this.ClearBlacklistButton.Location = new System.Drawing.Point(269, 14);
            this.ClearBlacklistButton.Name = "ClearBlacklistButton";
            this.ClearBlacklistButton.Size = new System.Drawing.Size(133, 21);
            this.ClearBlacklistButton.TabIndex = 129;
            this.ClearBlacklistButton.Text = "Slet blacklist";
            this.ClearBlacklistButton.Click += new System.EventHandler(this.ClearBlacklistButton_Click);
            // 
            // cmbCalendar
            // 
            this.cmbCalendar.AutoCompleteDisplayMember = null;
            this.cmbCalendar.AutoCompleteValueMember = null;
            this.cmbCalendar.EnableMouseWheel = false;
            radListDataItem6.Tag = "0";
            radListDataItem6.Text = "NoCalendar";
            radListDataItem7.Tag = "1";
            radListDataItem7.Text = "Google";
            radListDataItem8.Tag = "2";
            radListDataItem8.Text = "Exchange";
            radListDataItem9.Tag = "4";
            radListDataItem9.Text = "Custom Calendar";
            radListDataItem10.Tag = "5";
            radListDataItem10.Text = "Office 365";
            this.cmbCalendar.Items.Add(radListDataItem6);
            this.cmbCalendar.Items.Add(radListDataItem7);
            this.cmbCalendar.Items.Add(radListDataItem8);
            this.cmbCalendar.Items.Add(radListDataItem9);
            this.cmbCalendar.Items.Add(radListDataItem10);
            this.cmbCalendar.Location = new System.Drawing.Point(115, 14);
            this.cmbCalendar.MinimumSize = new System.Drawing.Size(45, 20);
            this.cmbCalendar.Name = "cmbCalendar";
            this.cmbCalendar.Size = new System.Drawing.Size(133, 20);
            this.cmbCalendar.TabIndex = 128;
            this.cmbCalendar.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cmbCalendar_SelectedIndexChanged);
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(13, 14);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(50, 18);
            this.label23.TabIndex = 24;
            this.label23.Text = "Calendar";
            // 
            // radPageViewPagePool
            // 
            this.radPageViewPagePool.Controls.Add(this.rlPoolActionsLog);
            this.radPageViewPagePool.Controls.Add(this.dtpStartDate);
            this.radPageViewPagePool.Controls.Add(this.rlStartDate);
            this.radPageViewPagePool.Controls.Add(this.rgvPoolActionsLog);
            this.radPageViewPagePool.Controls.Add(this.rcbSendNotifications);
            this.radPageViewPagePool.Controls.Add(this.rtbAdminEmail);
            this.radPageViewPagePool.Controls.Add(this.rlAdminEmail);
            this.radPageViewPagePool.Controls.Add(this.rbRemovePool);
            this.radPageViewPagePool.Controls.Add(this.rtbPoolName);
            this.radPageViewPagePool.Controls.Add(this.rlPoolName);
            this.radPageViewPagePool.Image = global::jalvano.Properties.Resources.settings;
            this.radPageViewPagePool.ItemSize = new System.Drawing.SizeF(101F, 117F);
            this.radPageViewPagePool.Location = new System.Drawing.Point(110, 10);
            this.radPageViewPagePool.Name = "radPageViewPagePool";
            this.radPageViewPagePool.Size = new System.Drawing.Size(879, 679);
            this.radPageViewPagePool.Text = "Pool";
            // 
            // rlPoolActionsLog
            // 
            this.rlPoolActionsLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rlPoolActionsLog.Location = new System.Drawing.Point(6, 111);
            this.rlPoolActionsLog.Name = "rlPoolActionsLog";
            this.rlPoolActionsLog.Size = new System.Drawing.Size(77, 18);
            this.rlPoolActionsLog.TabIndex = 36;
            this.rlPoolActionsLog.Text = "Action History";
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(250, 20);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(155, 20);
            this.dtpStartDate.TabIndex = 31;
            // 
            // rlStartDate
            // 
            this.rlStartDate.Location = new System.Drawing.Point(247, 3);
            this.rlStartDate.Name = "rlStartDate";
            this.rlStartDate.Size = new System.Drawing.Size(56, 18);
            this.rlStartDate.TabIndex = 32;
            this.rlStartDate.Text = "Start Date";
            // 
            // rgvPoolActionsLog
            // 
            this.rgvPoolActionsLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rgvPoolActionsLog.Location = new System.Drawing.Point(3, 135);
            // 
            // 
            // 
            this.rgvPoolActionsLog.MasterTemplate.AllowDragToGroup = false;
            this.rgvPoolActionsLog.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.rgvPoolActionsLog.MasterTemplate.ViewDefinition = tableViewDefinition2;
            this.rgvPoolActionsLog.Name = "rgvPoolActionsLog";
            this.rgvPoolActionsLog.ShowGroupPanel = false;
            this.rgvPoolActionsLog.Size = new System.Drawing.Size(873, 537);
            this.rgvPoolActionsLog.TabIndex = 29;
            this.rgvPoolActionsLog.ThemeName = "ControlDefault";
            // 
            // rcbSendNotifications
            // 
            this.rcbSendNotifications.Location = new System.Drawing.Point(247, 63);
            this.rcbSendNotifications.Name = "rcbSendNotifications";
            this.rcbSendNotifications.Size = new System.Drawing.Size(112, 18);
            this.rcbSendNotifications.TabIndex = 26;
            this.rcbSendNotifications.Text = "Send Notifications";
            // 
            // rtbAdminEmail
            // 
            this.rtbAdminEmail.Location = new System.Drawing.Point(3, 63);
            this.rtbAdminEmail.Name = "rtbAdminEmail";
            this.rtbAdminEmail.Size = new System.Drawing.Size(216, 20);
            this.rtbAdminEmail.TabIndex = 24;
            // 
            // rlAdminEmail
            // 
            this.rlAdminEmail.Location = new System.Drawing.Point(3, 46);
            this.rlAdminEmail.Name = "rlAdminEmail";
            this.rlAdminEmail.Size = new System.Drawing.Size(104, 18);
            this.rlAdminEmail.TabIndex = 23;
            this.rlAdminEmail.Text = "Administrator Email";
            // 
            // rbRemovePool
            // 
            this.rbRemovePool.Location = new System.Drawing.Point(426, 18);
            this.rbRemovePool.Name = "rbRemovePool";
            this.rbRemovePool.Size = new System.Drawing.Size(110, 24);
            this.rbRemovePool.TabIndex = 22;
            this.rbRemovePool.Text = "&Remove Pool";
            this.rbRemovePool.Click += new System.EventHandler(this.rbRemovePool_Click);
            // 
            // rtbPoolName
            // 
            this.rtbPoolName.Location = new System.Drawing.Point(3, 20);
            this.rtbPoolName.Name = "rtbPoolName";
            this.rtbPoolName.Size = new System.Drawing.Size(216, 20);
            this.rtbPoolName.TabIndex = 19;
            // 
            // rlPoolName
            // 
            this.rlPoolName.Location = new System.Drawing.Point(3, 3);
            this.rlPoolName.Name = "rlPoolName";
            this.rlPoolName.Size = new System.Drawing.Size(36, 18);
            this.rlPoolName.TabIndex = 18;
            this.rlPoolName.Text = "Name";
            // 
            // radPageViewRoles
            // 
            this.radPageViewRoles.Controls.Add(this.elementHostWithKeyDown1);
            this.radPageViewRoles.Image = global::jalvano.Properties.Resources.Login;
            this.radPageViewRoles.ItemSize = new System.Drawing.SizeF(101F, 117F);
            this.radPageViewRoles.Location = new System.Drawing.Point(110, 10);
            this.radPageViewRoles.Name = "radPageViewRoles";
            this.radPageViewRoles.Size = new System.Drawing.Size(879, 679);
            this.radPageViewRoles.Text = "Roles";
            // 
            // elementHostWithKeyDown1
            // 
            this.elementHostWithKeyDown1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHostWithKeyDown1.Location = new System.Drawing.Point(0, 0);
            this.elementHostWithKeyDown1.Name = "elementHostWithKeyDown1";
            this.elementHostWithKeyDown1.Size = new System.Drawing.Size(879, 679);
            this.elementHostWithKeyDown1.TabIndex = 1;
            this.elementHostWithKeyDown1.Text = "elementHostWithKeyDown1";
            this.elementHostWithKeyDown1.Child = null;
            // 
            // radPageViewGraph
            // 
            this.radPageViewGraph.Controls.Add(this.radPanel1);
            this.radPageViewGraph.Controls.Add(this.graphPanel);
            this.radPageViewGraph.Image = ((System.Drawing.Image)(resources.GetObject("radPageViewGraph.Image")));
            this.radPageViewGraph.ItemSize = new System.Drawing.SizeF(101F, 117F);
            this.radPageViewGraph.Location = new System.Drawing.Point(110, 10);
            this.radPageViewGraph.Name = "radPageViewGraph";
            this.radPageViewGraph.Size = new System.Drawing.Size(879, 679);
            this.radPageViewGraph.Text = "MS Graph";
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.radDropTeamsSyncType);
            this.radPanel1.Controls.Add(this.radLabel7);
            this.radPanel1.Location = new System.Drawing.Point(3, 84);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(571, 358);
            this.radPanel1.TabIndex = 138;
            // 
            // radDropTeamsSyncType
            // 
            this.radDropTeamsSyncType.AutoCompleteDisplayMember = null;
            this.radDropTeamsSyncType.AutoCompleteValueMember = null;
            this.radDropTeamsSyncType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropTeamsSyncType.EnableMouseWheel = false;
            this.radDropTeamsSyncType.Location = new System.Drawing.Point(13, 35);
            this.radDropTeamsSyncType.MinimumSize = new System.Drawing.Size(45, 20);
            this.radDropTeamsSyncType.Name = "radDropTeamsSyncType";
            this.radDropTeamsSyncType.Size = new System.Drawing.Size(182, 20);
            this.radDropTeamsSyncType.TabIndex = 141;
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(13, 14);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(113, 18);
            this.radLabel7.TabIndex = 142;
            this.radLabel7.Text = "Synchronization Type";
            // 
            // graphPanel
            // 
            this.graphPanel.Controls.Add(this.radBtnGraphRequest);
            this.graphPanel.Controls.Add(this.radLabel6);
            this.graphPanel.Controls.Add(this.radTextTenantInviteEmail);
            this.graphPanel.Controls.Add(this.radLabel5);
            this.graphPanel.Controls.Add(this.radBtnGraphInvite);
            this.graphPanel.Controls.Add(this.radTextGraphTenant);
            this.graphPanel.Location = new System.Drawing.Point(3, 3);
            this.graphPanel.Name = "graphPanel";
            this.graphPanel.Size = new System.Drawing.Size(571, 75);
            this.graphPanel.TabIndex = 137;
            // 
            // radBtnGraphRequest
            // 
            this.radBtnGraphRequest.Location = new System.Drawing.Point(365, 15);
            this.radBtnGraphRequest.Name = "radBtnGraphRequest";
            this.radBtnGraphRequest.Size = new System.Drawing.Size(133, 21);
            this.radBtnGraphRequest.TabIndex = 2;
            this.radBtnGraphRequest.Text = "Request Tenant Id";
            this.radBtnGraphRequest.Click += new System.EventHandler(this.radBtnGraphRequest_Click);
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(13, 41);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(66, 18);
            this.radLabel6.TabIndex = 3;
            this.radLabel6.Text = "Invite Email:";
            // 
            // radTextTenantInviteEmail
            // 
            this.radTextTenantInviteEmail.Location = new System.Drawing.Point(87, 41);
            this.radTextTenantInviteEmail.Name = "radTextTenantInviteEmail";
            this.radTextTenantInviteEmail.Size = new System.Drawing.Size(272, 20);
            this.radTextTenantInviteEmail.TabIndex = 1;
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(13, 15);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(53, 18);
            this.radLabel5.TabIndex = 2;
            this.radLabel5.Text = "TenantId:";
            // 
            // radBtnGraphInvite
            // 
            this.radBtnGraphInvite.Location = new System.Drawing.Point(365, 41);
            this.radBtnGraphInvite.Name = "radBtnGraphInvite";
            this.radBtnGraphInvite.Size = new System.Drawing.Size(133, 21);
            this.radBtnGraphInvite.TabIndex = 1;
            this.radBtnGraphInvite.Text = "Send Invite";
            this.radBtnGraphInvite.Click += new System.EventHandler(this.radBtnGraphInvite_Click);
            // 
            // radTextGraphTenant
            // 
            this.radTextGraphTenant.Location = new System.Drawing.Point(87, 15);
            this.radTextGraphTenant.Name = "radTextGraphTenant";
            this.radTextGraphTenant.Size = new System.Drawing.Size(272, 20);
            this.radTextGraphTenant.TabIndex = 0;
            // 
            // radPageViewCloudFactory
            // 
            this.radPageViewCloudFactory.Controls.Add(this.radPanel2);
            this.radPageViewCloudFactory.Image = ((System.Drawing.Image)(resources.GetObject("radPageViewCloudFactory.Image")));
            this.radPageViewCloudFactory.ItemSize = new System.Drawing.SizeF(101F, 101F);
            this.radPageViewCloudFactory.Location = new System.Drawing.Point(110, 10);
            this.radPageViewCloudFactory.Name = "radPageViewCloudFactory";
            this.radPageViewCloudFactory.Size = new System.Drawing.Size(879, 679);
            this.radPageViewCloudFactory.Text = "Cloud Factory";
            // 
            // radPanel2
            // 
            this.radPanel2.Controls.Add(this.radBtnRemoveCFCompany);
            this.radPanel2.Controls.Add(this.radDropDownCFCustomers);
            this.radPanel2.Controls.Add(this.radLabel10);
            this.radPanel2.Location = new System.Drawing.Point(3, 3);
            this.radPanel2.Name = "radPanel2";
            this.radPanel2.Size = new System.Drawing.Size(571, 358);
            this.radPanel2.TabIndex = 139;
            // 
            // radBtnRemoveCFCompany
            // 
            this.radBtnRemoveCFCompany.Location = new System.Drawing.Point(218, 35);
            this.radBtnRemoveCFCompany.Name = "radBtnRemoveCFCompany";
            this.radBtnRemoveCFCompany.Size = new System.Drawing.Size(133, 20);
            this.radBtnRemoveCFCompany.TabIndex = 143;
            this.radBtnRemoveCFCompany.Text = "Remove Mapping";
            this.radBtnRemoveCFCompany.Click += new System.EventHandler(this.radBtnRemoveCFCompany_Click);
            // 
            // radDropDownCFCustomers
            // 
            this.radDropDownCFCustomers.AutoCompleteDisplayMember = null;
            this.radDropDownCFCustomers.AutoCompleteValueMember = null;
            this.radDropDownCFCustomers.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDropDownCFCustomers.EnableMouseWheel = false;
            this.radDropDownCFCustomers.Location = new System.Drawing.Point(13, 35);
            this.radDropDownCFCustomers.MinimumSize = new System.Drawing.Size(45, 20);
            this.radDropDownCFCustomers.Name = "radDropDownCFCustomers";
            this.radDropDownCFCustomers.Size = new System.Drawing.Size(182, 20);
            this.radDropDownCFCustomers.TabIndex = 141;
            // 
            // radLabel10
            // 
            this.radLabel10.Location = new System.Drawing.Point(13, 14);
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.Size = new System.Drawing.Size(127, 18);
            this.radLabel10.TabIndex = 142;
            this.radLabel10.Text = "Cloud Factory Customer";
            // 
            // PanelContainer
            // 
            this.PanelContainer.AutoScroll = false;
            this.PanelContainer.Dock = System.Windows.Forms.DockStyle.None;
            this.PanelContainer.Location = new System.Drawing.Point(0, 0);
            this.PanelContainer.Size = new System.Drawing.Size(1114, 578);
            // 
            // radScrollablePanel1
            // 
            this.radScrollablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radScrollablePanel1.Location = new System.Drawing.Point(0, 0);
            this.radScrollablePanel1.Name = "radScrollablePanel1";
            // 
            // radScrollablePanel1.PanelContainer
            // 
            this.radScrollablePanel1.PanelContainer.Controls.Add(this.radPageView1);
            this.radScrollablePanel1.PanelContainer.Size = new System.Drawing.Size(1014, 708);
            this.radScrollablePanel1.Size = new System.Drawing.Size(1016, 710);
            this.radScrollablePanel1.TabIndex = 62;
            // 
            // frmCompanySetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 710);
            this.Controls.Add(this.radScrollablePanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCompanySetup";
            this.Text = "Company Edit";
            this.Load += new System.EventHandler(this.frmCompany_Load);
            this.Controls.SetChildIndex(this.radScrollablePanel1, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).EndInit();
            this.radPageView1.ResumeLayout(false);
            this.radPageViewSetup.ResumeLayout(false);
            this.radPageViewSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblSMSQuota)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSMSQuota)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSMSAllowUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radHistoryButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radCheckBoxAnonymous)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCerillion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbCerillion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownSMSGatewayPriceLists)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowIncomingNumbersInStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLimitInboundLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clearParentCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radParentCompanyCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parentCompanyLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMobileExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoSubscriptionUpdatesEmails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableChannelSpy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableMobileCIDEverywhere)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableNameMobileToLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableCIDLocalToMobile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExternalCompanyId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExternalCompanyId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendUsageWarningEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rddlDefaultDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlDefaultDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsMigrated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowDNDandBusyonBLF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownCallRatesInternationalPriceList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlCallSalesRatesInternational)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDisableDNDFromApps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownCallRatesNationalPriceList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOuterSystemType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownSubscriptionContract)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEconomic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownDiscount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownCallPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoOutgoing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalllimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeZone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtnumberoflines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDowngrademobiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOuterPlandentPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOuterPlandentRemoteEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOuterPlandentUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWebInterfaceKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFixnetMobilesFree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseroverwriteExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoPickupFkeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAgentXMLLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOuterSystemType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Label13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOuterPlandentPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOuterPlandentRemoteEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOuterPlandentUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).EndInit();
            this.radPageViewCalendar.ResumeLayout(false);
            this.radPageViewCalendar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelOutlook)).EndInit();
            this.PanelOutlook.ResumeLayout(false);
            this.PanelOutlook.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnTestConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutlookServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutlookPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutlookUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblExample1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutlookEventsLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label27)).EndInit();
            this.PanelOffice365.ResumeLayout(false);
            this.PanelOffice365.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BtnOfficeTestConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextboxOfficeEventsLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTenant)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnRequestTenantID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextboxTenantID)).EndInit();
            this.PanelGoogleTokens.ResumeLayout(false);
            this.PanelGoogleTokens.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGoogleTokens.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGoogleTokens)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClearBlacklistButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCalendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label23)).EndInit();
            this.radPageViewPagePool.ResumeLayout(false);
            this.radPageViewPagePool.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rlPoolActionsLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvPoolActionsLog.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvPoolActionsLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcbSendNotifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbAdminEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlAdminEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbRemovePool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbPoolName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlPoolName)).EndInit();
            this.radPageViewRoles.ResumeLayout(false);
            this.radPageViewGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radDropTeamsSyncType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            this.graphPanel.ResumeLayout(false);
            this.graphPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radBtnGraphRequest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextTenantInviteEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBtnGraphInvite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTextGraphTenant)).EndInit();
            this.radPageViewCloudFactory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
            this.radPanel2.ResumeLayout(false);
            this.radPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radBtnRemoveCFCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownCFCustomers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            this.radScrollablePanel1.PanelContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radScrollablePanel1)).EndInit();
            this.radScrollablePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
