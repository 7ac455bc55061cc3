/*
 * Edits a company record in an MDI child form, and can also be opened from a lead. The default
 * constructor builds the designer controls, resolves the API clients from the shared container,
 * sets up the date pickers and creates two REST clients that share one access token and base URL.
 * LoadNNEData looks a company up by CVR and fills the form's fields from the result. It then lets
 * non-blank lead values overwrite some of those fields and loads the campaigns for that CVR into
 * the campaign viewer. The page-change handlers keep the HasChanges flag the same across a tab
 * switch.
 */
using DataTable = System.Data.DataTable;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using ApiClients.CompanyFinancialsAPI;
using ApiClients.CountryAddressAPI;
using ApiClients.CustomerServiceAPI;
using ApiClients.EconomicAPI;
using ApiClients.MarketingServiceAPI;
using ApiClients.NumberCentralAPI;
using ApiClients.RoleNodeAPI;
using Authentication;
using BackendService.WCF.Client.Impl;

using Caliburn.Micro;

using Telerik.WinControls;

using jalvoTra;

using elbeLix;

using jalvano.Leads.DTO;

using MarketingService.Contracts.DTOs;

using Mobiles.Presentation;
using IMobileService = Mobiles.Presentation.IMobileService;

using WpfWinforms;

using CompanyWPF.ViewModels;
using CompanyWPF.Interfaces.Repositories;


using Telerik.WinControls.UI;
using TradeDTO = MarketingService.Contracts.DTOs.TradeDTO;
using ViewCampaignDTO = jalvano.Leads.DTO.ViewCampaignDTO;


namespace jalvano
{
    public partial class frmCompany : jalvoTra.mdiChild
    {
        //Services to help migrate from hardcoded wcfservice to rest api service
        private readonly WCFRestClient leadsLegacyService;

        /// <summary>
        /// Points at the campaigns route. LoadNNEData uses it to fetch the campaigns that belong to
        /// a CVR.
        /// </summary>
        private readonly WCFRestClient campaignService;

        private readonly IRoleNodeApiClient roleNodeApiClient;
        private readonly ITokenManager tokenManager;
        private readonly ICustomerServiceClient customerService;

        private readonly IMobileService mobileService;
        private readonly ICountryAddressClient countryAddressClient;
        private readonly INumberCentralClient numberClient;
        private readonly ICompanyLookupRepository companyLookupRepository;
        private readonly ILeadsClient leadsClient;
        private readonly IEconomicCustomerClient economicCustomerClient;
        private readonly ICompanyTransferClient companyTransferClient;
        /// <summary>
        /// True when lead holds data, which the lead constructor sets.
        /// </summary>
        private bool IsLead => lead != null;
        DataSet ds = null;
        DataTable dtServers = null;
        DataTable dtCompany = null;
        DataRow CompanyRow = null;
        DataTable dtTimeZones = null;
        List<Country> countries;
        /// <summary>
        /// Holds the lead passed to the lead constructor. A lead opened this way starts with the
        /// outbound box checked.
        /// </summary>
        LeadData lead = null;
        bool isNewCompany = false;
        bool isInfosecSet = false;
        bool finishedLoading = false;
        /// <summary>
        /// Rebuilt by LoadNNEData from the filled fields as street, house number, postal code and
        /// district joined by commas, for example "Street,12A,1000,City".
        /// </summary>
        string companyAddress = "";
        CompanyService.Contracts.DTOs.CompanyTransferDTO TransferInfo = null;
        /// <summary>
        /// Runs as a field initializer, before any constructor body. It reads column 0 of row 0 of
        /// an Employees query keyed on the logged-in user's ID. ISNULL turns a missing department
        /// into 0.
        /// </summary>
        private readonly int departmentID =
            (int)MDIMain.GetCachedDataTable("employeedepartment",
                "SELECT ISNULL(DepartmentID,0) FROM [Employees] (NOLOCK) where ID=@EmployeeID", "@EmployeeID",
                jalvoTra.Helper.loginResult.UserLogin.ID).Rows[0][0];
        /// <summary>
        /// PageChanging stores HasChanges here and PageChanged writes it back. Any change to
        /// HasChanges made while the page switches is therefore undone.
        /// </summary>
        bool hasChangesBeforePageChange = false;
        System.Windows.Forms.ErrorProvider ErrProvider = null;
        /// <summary>
        /// LoadNNEData sets this to true whenever the CVR lookup succeeds.
        /// </summary>
        bool cvrValidated = true;
        private System.ComponentModel.IContainer components = null;
        #region CaliburnDI
        /// <summary>
        /// Returns the bootstrapper's event aggregator, or null while bootStrapper is unassigned,
        /// so callers must check for null.
        /// </summary>
        protected IEventAggregator EventSender
        {
            get
            {
                if (bootStrapper != null)
                    return bootStrapper.EventAggregator;
                return null;
            }
        }
        /// <summary>
        /// Gives the contact-person list view model through the bootstrapper, or null when no
        /// bootstrapper is set.
        /// </summary>
        public CompanyContactPersonListViewModel ViewModel
        {
            get
            {
                if (bootStrapper != null)
                    return bootStrapper.ViewModel;
                return null;
            }
        }

        /// <summary>
        /// Bootstrapper for the contact-persons view model. EventSender and ViewModel both read
        /// through it.
        /// </summary>
        protected WinformsCaliburnBootstrapper<CompanyContactPersonListViewModel> bootStrapper;




        #endregion

        #region Lead
        /// <summary>
        /// Chains to the default constructor first, so every client is resolved and every picker is
        /// configured before the lead is stored.
        /// </summary>
        public frmCompany(LeadData leadData, WebOrderModel.MyjalvoTraSystem program) : this()
        {
            Program = program;
            lead = leadData;
            outBoundCheckBox.Checked = true;
        }
        #endregion

        /// <summary>
        /// InitializeComponent has to run first, because SetDateTimePicker and the event
        /// subscription below both touch controls it creates.
        /// </summary>
        public frmCompany()
        {
            InitializeComponent();
            // Each client comes from IOC.diContainer. A registration that is missing would make
            // Resolve throw here, while the form is being built.
            countryAddressClient = IOC.diContainer.Resolve<ICountryAddressClient>();
            roleNodeApiClient = IOC.diContainer.Resolve<IRoleNodeApiClient>();
            tokenManager = IOC.diContainer.Resolve<ITokenManager>();
            customerService = IOC.diContainer.Resolve<ICustomerServiceClient>();

            mobileService = IOC.diContainer.Resolve<IMobileService>();
            numberClient = IOC.diContainer.Resolve<INumberCentralClient>();
            companyLookupRepository = IOC.diContainer.Resolve<ICompanyLookupRepository>();
            leadsClient = IOC.diContainer.Resolve<ILeadsClient>();
            economicCustomerClient = IOC.diContainer.Resolve<IEconomicCustomerClient>();
            companyTransferClient = IOC.diContainer.Resolve<ICompanyTransferClient>();
            SetDateTimePicker();
            // Forwards content changes made in the lead contact control to this form's handler.
            this.leadContactControl1.OnContentChangedEvent += LeadContactControl1_OnContentChangedEvent;
            // Both REST clients capture the access token current at construction and differ only
            // in their route prefix.
            leadsLegacyService = new WCFRestClient(jalvoTra.Helper.AccessToken,
                Helper.ApiProdURL, "/api/Marketing/Leads/Legacy/v1/");
            campaignService = new WCFRestClient(jalvoTra.Helper.AccessToken,
                Helper.ApiProdURL, "/api/Marketing/Campaigns/v1/");
        }

        /// <summary>
        /// Applies the same three settings to each of the four date pickers. It shows the calendar
        /// footer, wires the Today button, and turns off the mouse wheel on the text box so
        /// scrolling over the form cannot change a date.
        /// </summary>
        private void SetDateTimePicker()
        {
            dtpInfosecDataProtectionDate.DateTimePickerElement.Calendar.ShowFooter = true;
            // The lambda captures its own picker, so one handler method serves all four pickers.
            dtpInfosecDataProtectionDate.DateTimePickerElement.Calendar.TodayButton.Click += (object sender, EventArgs e) => TodayButton_Click(dtpInfosecDataProtectionDate);
            dtpInfosecDataProtectionDate.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;

            dtpInfosecITRevisionResultSent.DateTimePickerElement.Calendar.ShowFooter = true;
            dtpInfosecITRevisionResultSent.DateTimePickerElement.Calendar.TodayButton.Click += (object sender, EventArgs e) => TodayButton_Click(dtpInfosecITRevisionResultSent);
            dtpInfosecITRevisionResultSent.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;

            dtpInfosecSupplierAudit.DateTimePickerElement.Calendar.ShowFooter = true;
            dtpInfosecSupplierAudit.DateTimePickerElement.Calendar.TodayButton.Click += (object sender, EventArgs e) => TodayButton_Click(dtpInfosecSupplierAudit);
            dtpInfosecSupplierAudit.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;

            dtpOpstart.DateTimePickerElement.Calendar.ShowFooter = true;
            dtpOpstart.DateTimePickerElement.Calendar.TodayButton.Click += (object sender, EventArgs e) => TodayButton_Click(dtpOpstart);
            dtpOpstart.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;
        }
        /// <summary>
        /// Sets the picker to DateTime.Now, which includes the current time of day and not just the
        /// date.
        /// </summary>
        private void TodayButton_Click(RadDateTimePicker timePicker)
        {
            timePicker.Value = DateTime.Now;
        }

        #region CaliburnSync





        #region Events

        /// <summary>
        /// Returns true only after the lookup succeeds and the campaigns have loaded. On failure it
        /// shows a message box and returns false.
        /// </summary>
        public async Task<bool> LoadNNEData(LeadData lead = null)
        {
            // Lead values take precedence field by field through ??. For example, a lead whose
            // CVRNumber is null falls back to txtCVR.Text. The P-unit number is always read from
            // the text box.
            var cvrs = lead?.CVRNumber ?? txtCVR.Text;
            var cvrps = txtCVRPNo.Text;
            var name = lead?.CompanyName ?? txtName.Text;
            var phone = lead?.PhoneNumber ?? phoneNumberControl1.Number.Trim();
            if (int.TryParse(cvrs, out int parsedCVR))
            {
                int? cvr = parsedCVR;
            }
            if (int.TryParse(cvrps, out int parsedCVRP))
            {
                int? cvrP = parsedCVRP;
            }

            // The lookup is keyed on the CVR string alone.
            var response = await companyLookupRepository.SearchCVR(cvrs);
            if (response.Success)
            {

                var companyInfo = response.Data;
                cvrValidated = true;

                txtName.Text = companyInfo.Name;
                txtCVR.Text = companyInfo.CVRNumber.ToString();
                txtCVRPNo.Text = companyInfo.CVRPUnit.ToString();
                // Picks the country named "Denmark" for the phone control. FirstOrDefault yields
                // null when no country has that name.
                var dropdown = countries.Where(x => x.Name == "Denmark").FirstOrDefault();
                phoneNumberControl1.SetNumber(companyInfo.PhoneNumber, dropdown);
                // Keeps only the digits of the phone number, so "+45 12 34 56 78" becomes
                // "4512345678". The lead branch below may replace this value.
                txtAccount.Text = OnlyDigits(companyInfo.PhoneNumber);
                // ParseStreet and ParseHouseNumber split the address at its first digit. "Main
                // Street 12B, 2. th" gives the street "Main Street" and the house number "12B, 2.
                // th".
                txtStreet.Text = ParseStreet(companyInfo.Address);
                txtHouseNumber.Text = ParseHouseNumber(companyInfo.Address);
                txtEmail.Text = companyInfo.Email;
                txtDistrict.Text = companyInfo.City;
                txtPostalCode.Text = companyInfo.ZipCode;
                // Awaits GetTrade with the main branch code and selects the value it returns in
                // the trade code dropdown.
                tradeCodeDropDown.SelectedValue = await GetTrade(companyInfo.MainBranchCode);

                companyAddress = txtStreet.Text + "," + txtHouseNumber.Text + "," + txtPostalCode.Text + "," + txtDistrict.Text;

                // Address codes are refreshed only when the NNE data box is checked.
                if (chkNNEData.Checked)
                {
                    await UpdateAddressCodes();
                }

                // Lead contact values overwrite the lookup values only when they are not blank.
                // The account field then takes the unfiltered lookup phone number instead of the
                // digits-only form.
                if (lead != null)
                {
                    UpdateIfNotEmpty(phoneNumberControl1, lead.ContactPhone);
                    UpdateIfNotEmpty(txtContact, lead.ContactName);
                    UpdateIfNotEmpty(txtEmail, lead.Email);
                    txtAccount.Text = companyInfo.PhoneNumber;
                }

                // Supplies the looked-up CVR as the @cvr parameter that the route template names.
                var parameters = new List<ServiceParameter>()
                   {
                       new ServiceParameter("@cvr", companyInfo.CVRNumber)
                   };
                var campaigns =
                     await campaignService.CallServiceListResult<ViewCampaignDTO>(
                         "GetCampaignsToSubject?cvr=@cvr",
                         parameters);
                // Awaited so the campaign viewer has finished loading before the method reports
                // success.
                await campaignViewerControl.LoadData(campaigns);
                return true;

            }
            else
            {
                RadMessageBox.Show("Could not resolve company based on company name, cvr or phonenumber.");
            }
            return false;
        }
        /// <summary>
        /// Returns the trimmed text before the first digit, or the whole trimmed string when it has
        /// no digit.
        /// </summary>
        private string ParseStreet(string p)
        {
            for (int i = 0; i < p.Length; i++)
            {
                if (Char.IsDigit(p[i]))
                {
                    return p.Substring(0, i).Trim();
                }
            }
            return p.Trim();

        }
        /// <summary>
        /// Returns the trimmed text from the first digit to the end, or an empty string when there
        /// is no digit. Together with ParseStreet it covers the whole input.
        /// </summary>
        private string ParseHouseNumber(string p)
        {

            for (int i = 0; i < p.Length; i++)
            {
                if (Char.IsDigit(p[i]))
                {
                    return p.Substring(i).Trim();
                }
            }
            return "";
        }
        /// <summary>
        /// Null gives an empty string. Char.IsDigit also accepts Unicode decimal digits other than
        /// 0-9.
        /// </summary>
        private string OnlyDigits(string p)
        {
            if (p == null) return "";
            var sb = new StringBuilder();
            for (int i = 0; i < p.Length; i++)
            {
                if (Char.IsDigit(p[i]))
                {
                    sb.Append(p[i]);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Sets the phone control only for non-blank values, so a lead cannot wipe a number that
        /// the lookup filled in. The number is set with the Denmark entry.
        /// </summary>
        private void UpdateIfNotEmpty(UserControls.WinformTelerik.PhoneNumberControl control, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                var dropdownValue = countries.Where(x => x.Name == "Denmark").FirstOrDefault();

                control.SetNumber(value, dropdownValue);
            }
        }
        /// <summary>
        /// Text-box form of the same rule: blank or whitespace values leave the current text in
        /// place.
        /// </summary>
        private void UpdateIfNotEmpty(Telerik.WinControls.UI.RadTextBox textBox, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                textBox.Text = value;
            }
        }

        /// <summary>
        /// Stores HasChanges before the page switch; PageChanged writes it back.
        /// </summary>
        private void PageChanging(object sender, RadPageViewCancelEventArgs e)
        {
            hasChangesBeforePageChange = HasChanges;
        }

        private void PageChanged(object sender, EventArgs e)
        {
            HasChanges = hasChangesBeforePageChange;
        }
        #region constructor
        #endregion
        #endregion
        #endregion
        #region Legacy ipoffice connection.
        /// <summary>
        /// Starts as null.
        /// </summary>
        List<TradeDTO> trades = null;
        #endregion

        private RadScrollablePanel radScrollablePanel1;
        private RadPageView radPageView1;
        private RadPageViewPage radPageViewCompanyInformation;
        private iRadDropDownList rCmbCoSalesman;
        private RadButton btnClearCoSalesman;
        private RadButton btnClose;
        internal RadLabel radLabel4;
        internal RadLabel radLabel_Opstart;
        internal RadDateTimePicker dtpOpstart;
        private RadButton btnClearCompanyChain;
        private iRadDropDownList cmbCompanyChain;
        private iRadDropDownList cmbCompanyGroup;
        internal RadLabel radLabel8;
        internal RadLabel radLabel6;
        private RadButton btnCreateCompanyInEconomic;
        private UserControls.WinformTelerik.PhoneNumberControl phoneNumberControl1;
        internal RadDateTimePicker dtpReview;
        internal RadLabel radLblCVRPNo;
        /// <summary>
        /// LoadNNEData reads the P-unit number from here and writes the lookup's P-unit back into
        /// it.
        /// </summary>
        internal RadTextBox txtCVRPNo;
        internal RadLabel radLblCreditRating;
        internal RadTextBox txtCreditRating;
        internal RadCheckBox chkNoServiceCalls;
        internal RadTextBox txtStreetAndMunicipalityCode;
        internal RadLabel lblStreetAndMunicipalityCodeHeader;
        internal RadCheckBox chkNoEmailInfo;
        private RadLabel lblCompanyClosed;
        private RadCompanyCombo rCmbSalesPersonCompany;
        private iRadDropDownList rCmbSalesMan;
        private iRadDropDownList cmbTimeZones;
        private iRadDropDownList cmbLanguage;
        private iRadDropDownList cmbServer;
        internal RadTextBox txtEAN;
        internal RadTextBox txtName;
        internal RadTextBox txtCVR;
        internal RadTextBox txtBankAccount;
        internal RadTextBox txtInvoiceEmail;
        internal RadTextBox txtCountry;
        /// <summary>
        /// LoadNNEData fills this with the digits-only phone number, or with the raw number when a
        /// lead is given.
        /// </summary>
        internal RadTextBox txtAccount;
        internal RadTextBox txtInvoice;
        internal RadTextBox txtDistrict;
        internal RadTextBox txtEmail;
        internal RadTextBox txtStreet;
        internal RadTextBox txtContact;
        internal RadTextBox txtHouseNumber;
        internal RadTextBox txtPostalCode;
        internal RadLabel lblServer;
        internal RadCheckBox chkActive;
        internal RadLabel radLabel5;
        internal RadLabel Label6;
        private RadButton btnSetSystemTimeZone;
        private RadButton btnOpenCompany;
        private RadButton btnClearSalesman;
        internal RadLabel label27;
        internal RadLabel label28;
        internal RadLabel Label9;
        internal RadLabel Label21;
        internal RadLabel Label20;
        /// <summary>
        /// When checked, LoadNNEData also awaits UpdateAddressCodes after filling the address.
        /// </summary>
        internal RadCheckBox chkNNEData;
        internal RadLabel Label22;
        internal RadLabel Label16;
        internal RadLabel Label2;
        internal RadLabel Label3;
        internal RadLabel Label1;
        internal RadLabel Label4;
        internal RadLabel Label5;
        internal RadLabel Label10;
        internal RadLabel Label12;
        internal RadCheckBox chkNoVAT;
        internal RadLabel Label14;
        internal RadLabel Label15;
        internal RadCheckBox chkReview;
        private RadPageViewPage radPageViewPopupComment;
        internal DevHtmlEditor txtPopupComment;
        private RadPageViewPage radPageViewComments;
        internal RadTextBox txtComment;
        private RadPageViewPage radPageViewDeliveryAddress;
        private RadGroupBox radGroupBox1;
        internal RadTextBox txtDeliveryAddress;
        internal RadTextBox txtDeliveryContact;
        internal RadTextBox txtDeliveryEmail;
        internal RadTextBox txtDeliveryCountry;
        internal RadLabel label17;
        internal RadTextBox txtDeliveryDistrict;
        internal RadLabel radLabel1;
        internal RadTextBox txtDeliveryPostalcode;
        internal RadLabel label13;
        internal RadLabel radLabel2;
        internal RadLabel radLabel3;
        internal RadLabel radLabel10;
        private RadPageViewPage radPageMarketing;
        /// <summary>
        /// The lead constructor checks this box.
        /// </summary>
        private System.Windows.Forms.CheckBox outBoundCheckBox;
        /// <summary>
        /// LoadNNEData loads the campaigns found for the CVR into this control.
        /// </summary>
        private Leads.ViewerCampaignOverview campaignViewerControl;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// The constructor subscribes LeadContactControl1_OnContentChangedEvent to this control's
        /// content-changed event.
        /// </summary>
        private Leads.LeadContactControl leadContactControl1;
        private System.Windows.Forms.Label lblCVRnotFound;
        private iRadDropDownList tradeNameDropDown;
        /// <summary>
        /// LoadNNEData sets the selected value from the result of GetTrade.
        /// </summary>
        private iRadDropDownList tradeCodeDropDown;
        internal RadLabel tradeLabel;
        private RadPageViewPage radPageViewInfosec;
        internal RadLabel lblInfosecSupplierAudit;
        internal RadLabel lblInfosecITRevisionResultSent;
        internal RadLabel lblInfosecDataProtectionDate;
        internal RadDateTimePicker dtpInfosecITRevisionResultSent;
        internal RadDateTimePicker dtpInfosecSupplierAudit;
        /// <summary>
        /// SetDateTimePicker gives this picker, and the other two infosec pickers and the
        /// start-date picker, a footer Today button and a text box that ignores the mouse wheel.
        /// </summary>
        internal RadDateTimePicker dtpInfosecDataProtectionDate;
        internal RadLabel lblInfosecAgreementType;
        private iRadDropDownList cmbInfosecAgreementType;
        internal RadCheckBox chkInfosecDataProcessor;
        internal RadCheckBox chkInfosecDataController;
        private RadPageViewPage radPageViewContactPersons;
        private ElementHostWithKeyDown elementHostContactPersons;
        private RadGroupBox TransferGroupBox;
        private RadLabel TransferToLabel;
        private RadLabel TransferDateLabel;
        private RadCompanyCombo TransferToCompanyCombo;
        private RadCheckBox TransferCheckBox;
        private RadDateTimePicker TransferDatePicker;
        internal RadCheckBox chkEnreachContact;
        private RadButton btnClearCompanyGroup;
    }
}
