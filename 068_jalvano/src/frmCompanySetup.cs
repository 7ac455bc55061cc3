/*
 * Loads, shows and edits one company's setup in a Telerik WinForms MDI child form, and hosts a WPF
 * role-assignment view inside it. The constructor pulls every service client from IOC.diContainer.
 * The Load handler then starts a Caliburn bootstrapper on the element host, awaits LoadData, binds
 * the dropdowns to tables in dsCombos and sets control and page visibility from the operator
 * settings and the employee's functions. After that it picks the current rows from the company and
 * SMS tables and calls BindData. When the WPF view reports loaded, the company's ID, closed state
 * and function claims are pushed into its view model, and later theme changes reach it through the
 * bootstrapper's event aggregator.
 */
using ApiClients;
using ApiClients.CalendarAPI;
using ApiClients.CloudFactoryAPI.Interfaces;
using ApiClients.CompanyServiceAPI;
using ApiClients.DDIAPI;
using ApiClients.SMSGatewayAPI.Interfaces;
using ApiClients.TeamsPresenceAPI;
using Autofac;
using Authentication;
using Caliburn.Micro;
using CalendarService.Contracts.DTOs;
using CloudFactorySystem.Contracts.DTOs;
using jalvoTra;
using jalvoTra.ApiClients;
using jalvoTra.Authentication;
using SMSGateway.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using TeamsPresence.Contracts.DTOs;
using TeamsPresence.Interfaces.Services;
using Telerik.WinControls.UI;
using Translations;
using WinformsCaliburnBootstrapper = WpfWinforms.WinformsCaliburnBootstrapper<RoleSystem.ViewModels.RoleAssignmentViewModel>;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using LinkedNodeType = IdentityService.DTO.LinkedNodeType;
using RoleAssignmentViewModel = RoleSystem.ViewModels.RoleAssignmentViewModel;

namespace jalvano
{
    public partial class frmCompanySetup : mdiChild
    {
        /// <summary>
        /// Each service is resolved once in the constructor and, being readonly, cannot be replaced
        /// afterwards.
        /// </summary>
        private readonly ITokenManager tokenManager;
        private readonly IErpServiceApiClient erpClient;
        private readonly ICompanyTenantClient companyTenantClient;
        private readonly ICalendarClient calendarClient;
        private readonly ITeamsCompanyConfigurationService teamsCompanyConfigurationService;
        private readonly ICompanyAnonymousCallsClient companyAnonymousCallsClient;
        private readonly IDDIClient dDIClient;
        private readonly ICustomerClient cfCustomerClient;
        private readonly ICompanyCloudFactoryMappingClient companyCloudFactoryMappingClient;
        private readonly WPFDialogs.Interfaces.IDialogHandler dialogHandler;
        private readonly LoginHandler loginHandler;
        private readonly ICompanyQuotaClient companyQuotaClient;
        private readonly IWhitelabelQuotaClient whitelabelQuotaClient;

        /// <summary>
        /// Static, so every instance of this form shares it; the query runs only while it is null,
        /// and later instances reuse the rows from the first load without querying again.
        /// </summary>
        private static DataTable dtLogins;

        /// <summary>
        /// Created in the Load handler, so it is null from construction until Load runs; ViewModel
        /// and EventSender return null during that window.
        /// </summary>
        protected WinformsCaliburnBootstrapper bootStrapper;

        /// <summary>
        /// Returns null until the Load handler has created the bootstrapper, so callers must check
        /// for null before using the role view model.
        /// </summary>
        public RoleAssignmentViewModel ViewModel
        {
            get
            {
                if (bootStrapper != null)
                {
                    return bootStrapper.ViewModel;
                }
                return null;
            }
        }

        /// <summary>
        /// InitializeComponent runs first so the designer controls exist; Autofac's Resolve throws
        /// for an unregistered service, so a missing registration fails at construction, before
        /// Load.
        /// </summary>
        public frmCompanySetup()
        {
            this.InitializeComponent();
            tokenManager = IOC.diContainer.Resolve<ITokenManager>();
            erpClient = IOC.diContainer.Resolve<IErpServiceApiClient>();
            companyTenantClient = IOC.diContainer.Resolve<ICompanyTenantClient>();
            calendarClient = IOC.diContainer.Resolve<ICalendarClient>();
            teamsCompanyConfigurationService = IOC.diContainer.Resolve<ITeamsCompanyConfigurationService>();
            companyAnonymousCallsClient = IOC.diContainer.Resolve<ICompanyAnonymousCallsClient>();
            dDIClient = IOC.diContainer.Resolve<IDDIClient>();
            cfCustomerClient = IOC.diContainer.Resolve<ICustomerClient>();
            companyCloudFactoryMappingClient = IOC.diContainer.Resolve<ICompanyCloudFactoryMappingClient>();
            dialogHandler = IOC.diContainer.Resolve<WPFDialogs.Interfaces.IDialogHandler>();
            loginHandler = IOC.diContainer.Resolve<LoginHandler>();
            companyQuotaClient = IOC.diContainer.Resolve<ICompanyQuotaClient>();
            whitelabelQuotaClient = IOC.diContainer.Resolve<IWhitelabelQuotaClient>();
        }

        #region Initialization

        /// <summary>
        /// Steps run in a fixed order: bootstrapper, then await LoadData, then combo binding,
        /// visibility rules, current-row selection, BindData and translation, and HasChanges is
        /// cleared last.
        /// </summary>
        private async void frmCompany_Load(object sender, EventArgs e)
        {
            // Setup is selected only if the page is still in the collection; the same check is
            // repeated at the end because pages can be removed in between.
            if (this.radPageView1.Pages.Contains(this.radPageViewSetup))
                this.radPageView1.SelectedPage = this.radPageViewSetup;

            ValidateTenantFunctions();
            ValidateCloudFactoryFunctions();
            // IsLoading stays true from here until just before BindData, covering the data load,
            // combo binding and row selection.
            this.IsLoading = true;
            SupportFilesDrop = true;

            // The bootstrapper is created before LoadData, but ViewLoaded is subscribed only
            // later, when the employee has CompanyRoleConfig.
            bootStrapper = new WinformsCaliburnBootstrapper(elementHostWithKeyDown1, IOC.diContainer);

            // The combos below read tables from dsCombos, so they are bound only after LoadData
            // has completed.
            await LoadData();

            // Combos

            radDropDownCallPrice.DisplayMember = "Name";
            // DisplayMember and ValueMember are set before DataSource so that, once the source is
            // assigned, the list shows the Name column and returns the Id column as its value.
            radDropDownCallPrice.ValueMember = "Id";
            radDropDownCallPrice.DataSource = this.dsCombos.Tables["CallPricelist"];

            radDropDownDiscount.DisplayMember = "Name";
            radDropDownDiscount.ValueMember = "Id";
            radDropDownDiscount.DataSource = this.dsCombos.Tables["Discounts"];

            radDropDownSubscriptionContract.DisplayMember = "Name";
            radDropDownSubscriptionContract.ValueMember = "Id";
            radDropDownSubscriptionContract.DataSource = this.dsCombos.Tables["SubscriptionContracts"];

            radDropDownCallRatesNationalPriceList.DisplayMember = "Name";
            radDropDownCallRatesNationalPriceList.ValueMember = "Id";
            radDropDownCallRatesNationalPriceList.DataSource = this.dsCombos.Tables["CallRatesNational_PriceList"];

            radDropDownCallRatesInternationalPriceList.DisplayMember = "Name";
            radDropDownCallRatesInternationalPriceList.ValueMember = "Id";
            radDropDownCallRatesInternationalPriceList.DataSource = this.dsCombos.Tables["CallSalesRatesInternational_PriceList"];

            radDropDownSMSGatewayPriceLists.DisplayMember = "Name";
            radDropDownSMSGatewayPriceLists.ValueMember = "Id";
            radDropDownSMSGatewayPriceLists.DataSource = this.dsCombos.Tables["SMSGatewayPriceLists"];

            // Runs the employees query only on the first load in the process; once filled, the
            // static table is not refreshed.
            if (dtLogins == null)
            {
                // Lists employees with no Closed date or a Closed date still in the future, sorted
                // by name, read with nolock.
                dtLogins = MDIMain.GetDataTable("select Id, Name from Employees with (nolock) where (Closed is null or Closed > getdate()) order by Name");
            }

            Helper.LoadCompanyCombo(this.radParentCompanyCombo);
            this.radParentCompanyCombo.SetCompany(-1);

            // The white-label operator ID from the login result is passed as the @wID parameter
            // rather than concatenated into the SQL.
            string companyHeirarchyQuery = "SELECT CompanyHierarchyEnabled FROM PBXCommon.dbo.WLOperators WHERE ID = @wID";
            DataTable companyHeirarchyTable = MDIMain.GetDataTable(companyHeirarchyQuery, "@wID", Helper.loginResult.System.WLOperatorId);
            // Reads the first row only; if CompanyHierarchyEnabled is database null, the pattern
            // match fails and the label, combo and clear button keep their designer visibility.
            if (companyHeirarchyTable.Rows[0].Field<bool?>("CompanyHierarchyEnabled") is bool isCompanyHeirarchyEnabled)
            {
                this.parentCompanyLabel.Visible = isCompanyHeirarchyEnabled;
                this.radParentCompanyCombo.Visible = isCompanyHeirarchyEnabled;
                this.clearParentCompany.Visible = isCompanyHeirarchyEnabled;
            }

            // These two combos use an upper-case "ID" value column, unlike the "Id" columns of the
            // price-list combos above.
            cmbEconomic.DisplayMember = "Name";
            cmbEconomic.ValueMember = "ID";
            cmbEconomic.DataSource = this.dtEconomicSystems;

            rddlDefaultDepartment.DisplayMember = "Name";
            rddlDefaultDepartment.ValueMember = "ID";
            rddlDefaultDepartment.DataSource = this.dtDepartments;

            // Without CompanyManagement the Setup page is removed, which is why selecting it is
            // always guarded by a Contains check.
            if (!Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanyManagement))
            {
                this.radPageView1.Pages.Remove(this.radPageViewSetup);
            }

            // Both the SMS quota label and its text box are shown only to employees with
            // CompanyChangeSMSQuota.
            lblSMSQuota.Visible = Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanyChangeSMSQuota);
            txtSMSQuota.Visible = Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanyChangeSMSQuota);

            rbRemovePool.Visible = Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanyOffDealPricing);



            // First record


            if (dtCompany.Rows.Count > 0)
            {
                // CompanyRow is set only when dtCompany has rows; otherwise it keeps its null
                // initial value.
                CompanyRow = dtCompany.Rows[0];
            }
            // When no SMS allow-url row exists, one is created for the company's ID with AllowUrl
            // false and added to the table, so SMSAllowUrlRow is set in both branches.
            if (dtSMSAllowURLs.Rows.Count > 0)
            {
                SMSAllowUrlRow = dtSMSAllowURLs.Rows[0];
            }
            else
            {
                // Create a new sms allow url record
                DataRow newSMSAllowUrlRow = dtSMSAllowURLs.NewRow();
                newSMSAllowUrlRow["Company"] = CompanyRow["ID"];
                newSMSAllowUrlRow["AllowUrl"] = false;
                dtSMSAllowURLs.Rows.Add(newSMSAllowUrlRow);
                SMSAllowUrlRow = newSMSAllowUrlRow;
            }
            // SMSGatewayCompanyPriceListRow is set only when both the company table and the
            // price-list table have rows; otherwise it stays null.
            if (dtCompany.Rows.Count > 0) { 
                if (dtSMSGatewayCompanyPriceLists.Rows.Count > 0)
                {
                    SMSGatewayCompanyPriceListRow = dtSMSGatewayCompanyPriceLists.Rows[0];
                }
            }
            // IsLoading is cleared before BindData, so BindData runs with loading already marked
            // finished.
            this.IsLoading = false;

            BindData();
            TranslateNow();
            // Each tooltip text passes through GetTranslation, so it appears in the user's
            // language.
            toolTip1.SetToolTip(this.rcbSendNotifications, "Send notifications when pool usage reaches 80%/100% of the total amount included.".GetTranslation());
            txtOutlookEventsLogin.TextBoxElement.ToolTipText = "To test the connection, put in any user email.".GetTranslation();
            TextboxOfficeEventsLogin.TextBoxElement.ToolTipText = "To test the connection, put in any user email.".GetTranslation();
            txtOutlookUser.TextBoxElement.ToolTipText = "Username for exchange server".GetTranslation();
            txtOutlookPassword.TextBoxElement.ToolTipText = "Password for exchange server".GetTranslation();
            txtOutlookServer.TextBoxElement.ToolTipText = "Server url for exchange server".GetTranslation();
            TextboxTenantID.TextBoxElement.ToolTipText = "Office 365 Tenant id for company".GetTranslation();
            // Only with CompanyRoleConfig is the element host shown and ViewLoaded subscribed;
            // otherwise the Roles page is removed and BootStrapperViewLoaded never runs.
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.CompanyRoleConfig))
            {
                elementHostWithKeyDown1.Visible = true;
                bootStrapper.ViewLoaded += BootStrapperViewLoaded;
            }
            else
            {
                elementHostWithKeyDown1.Visible = false;
                this.radPageView1.Pages.Remove(this.radPageViewRoles);
            }

            if (this.radPageView1.Pages.Contains(this.radPageViewSetup))
                this.radPageView1.SelectedPage = this.radPageViewSetup;

            // Cleared after all binding and visibility changes above, so anything set while
            // loading is not left marked as a change.
            HasChanges = false;
        }

        /// <summary>
        /// Gives the bootstrapper's event aggregator, or null before the bootstrapper exists;
        /// PublishEvent relies on that null.
        /// </summary>
        protected IEventAggregator EventSender
        {
            get
            {
                if (bootStrapper != null)
                {
                    return bootStrapper.EventAggregator;
                }
                return null;
            }
        }
        /// <summary>
        /// Empty hook that BootStrapperViewLoaded calls before filling the view model; overriding
        /// classes can add steps there.
        /// </summary>
        protected virtual void OnBootStrapperViewLoaded()
        { }
        /// <summary>
        /// Fills the role view model with the selected row ID, whether the company row has a Closed
        /// value, node type Company and the token's function claims, then calls the base theme
        /// handler directly, so this class's override does not publish a ThemeChangedEvent at this
        /// point.
        /// </summary>
        private void BootStrapperViewLoaded(object sender, EventArgs e)
        {
            OnBootStrapperViewLoaded();
            var selectedRowId = this.SelectedRowId;
            if (ViewModel != null)
            {
                ViewModel.LinkedID = selectedRowId;
                ViewModel.LinkedNodeClosed = !CompanyRow.IsNull("Closed");
                ViewModel.LinkedNodeType = LinkedNodeType.Company;
                ViewModel.FunctionClaims = this.tokenManager.AuthTokenFunctions;
            }
            base.OnThemeChanged();
        }
        /// <summary>
        /// Maps the current RadMain theme to its Telerik WPF theme name and publishes it, so the
        /// hosted WPF view can follow the WinForms theme.
        /// </summary>
        protected override void OnThemeChanged()
        {
            base.OnThemeChanged();
            var themeName = jalvoTra.WPF.Themes.GetTelerikWpfThemeName(jalvoTra.RadMain.Instance.Theme);
            PublishEvent(new Events.ThemeChangedEvent() { TelerikThemeName = themeName });
        }
        /// <summary>
        /// Does nothing while the bootstrapper is missing, so events raised before Load are
        /// dropped, not queued.
        /// </summary>
        protected virtual void PublishEvent(object eventObject)
        {
            if (EventSender != null)
            {
                EventSender.PublishOnCurrentThread(eventObject);
            }
        }

        #endregion

        #region Variables
         
        private ErrorProvider ErrProvider = null;
        private CompanyTenantDTO companyTenant = null;
        private TeamsCompanyConfigurationDTO teamsConfiguration = null;
        /// <summary>
        /// The data sets and tables start null; the Load handler reads dsCombos and the dt* tables
        /// only after awaiting LoadData.
        /// </summary>
        private DataSet ds = null;
        private DataSet dsCombos = null;
        private DataTable dtCompany = null;
        private DataTable dtSMSGatewayCompanyPriceLists = null;
        private DataTable dtSMSAllowURLs = null;
        private DataTable dtCalendarCompany = null;
        private DataTable dtEconomicSystems = null;
        private DataTable dtPools = null;
        private DataTable dtPoolIncludes = null;
        private DataTable dtServiceCodes = null;
        private DataTable dtPoolActionsLog = null;
        private DataTable dtDepartments = null;
        /// <summary>
        /// These rows point into dtCompany, dtSMSAllowURLs and dtSMSGatewayCompanyPriceLists, and
        /// the Load handler chooses them after the data is loaded.
        /// </summary>
        private DataRow CompanyRow = null;
        private DataRow SMSAllowUrlRow = null;
        private DataRow SMSGatewayCompanyPriceListRow = null;
        private CompanyCloudFactoryMappingDTO cfCompanyMapping = null;
        private bool companyIsActive = false;
        private bool smsQuotaIsNew = false;
        /// <summary>
        /// True only during the Load handler, from before the bootstrapper is created until just
        /// before BindData.
        /// </summary>
        private bool IsLoading;

        CompanyQuotaDTO companyQuota;

        #endregion

        #region Controls

        /// <summary>
        /// Designer-managed controls; the Load handler sets their bindings, visibility and
        /// tooltips.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal RadLabel Label13;
        internal RadCheckBox chkChanges;
        internal RadLabel Label7;
        internal RadTextBox txtCalllimit;
        internal RadCheckBox chkNoOutgoing;
        internal RadCheckBox chkUseroverwriteExtension;
        internal RadCheckBox chkFixnetMobilesFree;
        internal RadCheckBox chkDowngrademobiles;
        internal RadLabel label18;
        private RadTextBox txtWebInterfaceKey;
        internal RadLabel label19;
        internal RadCheckBox chkNoPickupFkeys;
        private RadTextBox txtAgentXMLLink;
        internal RadLabel label17;
        private RadPanel PanelOutlook;
        private RadButton btnTestConnection;
        private RadLabel lblExample1;
        private RadTextBox txtOutlookServer;
        private RadLabel lblServer;
        private RadTextBox txtOutlookPassword;
        private RadLabel label25;
        private RadTextBox txtOutlookUser;
        private RadLabel label24;
        private RadLabel label23;
        internal RadLabel label26;
        internal RadTextBox txtnumberoflines;
        private RadTextBox txtTimeZone;
        /// <summary>
        /// Its pages are removed at run time by employee function, so code must not assume that
        /// Setup or Roles is still present.
        /// </summary>
        private RadPageView radPageView1;
        private RadPageViewPage radPageViewSetup;
        private RadPageViewPage radPageViewCalendar;
        private elbeLix.iRadDropDownList cmbCalendar;
        private elbeLix.iRadDropDownList radDropDownSubscriptionContract;
        internal RadLabel radLabel3;
        private elbeLix.iRadDropDownList radDropDownDiscount;
        internal RadLabel radLabel2;
        private elbeLix.iRadDropDownList radDropDownCallPrice;
        internal RadLabel radLabel1;
        private RadTextBox txtOuterPlandentPassword;
        private RadTextBox txtOuterPlandentRemoteEnd;
        private RadTextBox txtOuterPlandentUser;
        internal RadLabel lblOuterPlandentPassword;
        internal RadLabel lblOuterPlandentRemoteEnd;
        internal RadLabel lblOuterPlandentUser;
        internal RadLabel radLabel4;
        private elbeLix.iRadDropDownList radDropDownCallRatesNationalPriceList;
        private elbeLix.iRadDropDownList cmbOuterSystemType;
        internal RadLabel lblOuterSystemType;
        internal RadLabel rlCallSalesRatesInternational;
        private elbeLix.iRadDropDownList radDropDownCallRatesInternationalPriceList;
        internal RadCheckBox chkDisableDNDFromApps;
        private RadPageViewPage radPageViewPagePool;
        private RadTextBox rtbPoolName;
        private RadLabel rlPoolName;
        private RadButton rbRemovePool;
        internal RadCheckBox chkShowDNDandBusyonBLF;
        internal RadCheckBox chkIsMigrated;
        private RadTextBox rtbAdminEmail;
        private RadLabel rlAdminEmail;
        private RadCheckBox rcbSendNotifications;
        private System.Windows.Forms.ToolTip toolTip1;
        private RadGridView rgvPoolActionsLog;
        private elbeLix.iRadDropDownList rddlDefaultDepartment;
        internal RadLabel rlDefaultDepartment;
        internal RadCheckBox chkSendUsageWarningEmail;
        private System.Windows.Forms.ToolTip toolTip2;
        internal RadLabel lblExternalCompanyId;
        private RadTextBox txtExternalCompanyId;
        internal RadCheckBox chkEnableCIDLocalToMobile;
        internal RadCheckBox chkEnableNameMobileToLocal;
        internal RadCheckBox chkNoSubscriptionUpdatesEmails;
        private RadLabel rlStartDate;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        internal RadCheckBox chkShowMobileExtension;
        internal RadCheckBox chkEnableChannelSpy;
        /// <summary>
        /// Filled by Helper.LoadCompanyCombo; this combo, its label and its clear button are shown
        /// or hidden together from the operator's CompanyHierarchyEnabled flag.
        /// </summary>
        private elbeLix.RadCompanyCombo radParentCompanyCombo;
        private RadLabel parentCompanyLabel;
        private RadButton clearParentCompany;
        internal RadCheckBox chkLimitInboundLines;
        internal RadCheckBox chkEnableMobileCIDEverywhere;
        internal RadCheckBox chkShowIncomingNumbersInStatistics;
        private RadButton ClearBlacklistButton;
        private System.Windows.Forms.Panel PanelGoogleTokens;
        private RadGridView gridViewGoogleTokens;
        private RadLabel label1;
        private RadPageViewPage radPageViewRoles;
        /// <summary>
        /// Hosts the WPF role-assignment view that the bootstrapper attaches to; it is hidden when
        /// the employee lacks CompanyRoleConfig.
        /// </summary>
        private WpfWinforms.ElementHostWithKeyDown elementHostWithKeyDown1;
        private RadScrollablePanelContainer PanelContainer;
        private RadScrollablePanel radScrollablePanel1;
        private RadLabel rlPoolActionsLog;
        private RadLabel label2;
        private RadGroupBox groupBox1;
        /// <summary>
        /// Bound to the SMSGatewayPriceLists table from dsCombos with Name shown and Id as value.
        /// </summary>
        private elbeLix.iRadDropDownList radDropDownSMSGatewayPriceLists;
        private System.Windows.Forms.Panel PanelOffice365;
        private RadLabel lblTenant;
        private RadButton BtnRequestTenantID;
        private RadTextBox TextboxTenantID;
        private RadLabel lblCerillion;
        private RadTextBox tbCerillion;
        private elbeLix.iRadDropDownList cmbEconomic;
        private System.Windows.Forms.Panel graphPanel;
        private RadLabel radLabel5;
        private RadButton radBtnGraphInvite;
        private RadTextBox radTextGraphTenant;
        private RadPageViewPage radPageViewGraph;
        private RadButton radBtnGraphRequest;
        private RadLabel radLabel6;
        private RadTextBox radTextTenantInviteEmail;
        private RadTextBox txtOutlookEventsLogin;
        private RadLabel label27;
        private RadTextBox TextboxOfficeEventsLogin;
        private RadLabel label28;
        private RadButton BtnOfficeTestConnection;
        private RadPanel radPanel1;
        private elbeLix.iRadDropDownList radDropTeamsSyncType;
        internal RadLabel radLabel7;
        private RadCheckBox radCheckBoxAnonymous;
        private RadLabel radLabel8;
        private RadLabel radLabel9;
        private RadButton radHistoryButton;
        private RadPageViewPage radPageViewCloudFactory;
        private RadPanel radPanel2;
        private RadButton radBtnRemoveCFCompany;
        private elbeLix.iRadDropDownList radDropDownCFCustomers;
        internal RadLabel radLabel10;
        private RadCheckBox chkSMSAllowUrl;
        /// <summary>
        /// Together with txtSMSQuota, visible only to employees holding CompanyChangeSMSQuota.
        /// </summary>
        private RadLabel lblSMSQuota;
        private RadTextBox txtSMSQuota;

        #endregion
    }

}
