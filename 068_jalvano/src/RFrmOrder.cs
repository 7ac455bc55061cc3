/*
 * Holds the state and controls of an MDI child form for orders: data tables, rows, lists and flags
 * for orders, order lines, contracts, financing partners, wares and customer follow-up. The
 * parameterless constructor builds the controls first, then resolves the service clients from the
 * shared Autofac container. It then clears the date pickers and shows or removes pages and leasing
 * controls depending on the white-label operator id and the employee's access rights. The second
 * constructor chains to the first and then records the redeemed contracts and order type. The
 * export override copies the order grid's table into a new DataSet and passes it to the Excel
 * exporter.
 */
using ApiClients.CountryAddressAPI;
using ApiClients.WarehouseAPI;
using Authentication;
using Autofac;
using Communicator.Services.DTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.Services;
using jalvoTra;
using elbeLix;
using NumberCentral.Contracts;
using SalesPricesSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Warehouse.Contracts.DTO;
using WebOrderModel;
using WPFDialogs.Interfaces;
using SupportDataDTO = CustomerContracts.Contracts.DTOs.SupportDataDTO;

namespace jalvano
{
    public partial class RFrmOrder : mdiChild
    {

        /// <summary>
        /// Compile-time constant with value 1. The constructor's follow-up check tests the operator
        /// id against literal values instead and does not use this constant.
        /// </summary>
        const int zalmenixOperatorId = 1;
        /// <summary>
        /// The service clients below are readonly and are assigned only in the parameterless
        /// constructor, by resolving them from IOC.diContainer. The second constructor gets them
        /// through its this() chaining, so every instance has them set before any other code runs.
        /// </summary>
        private readonly ICustomerContractsService customerContractsService;
        private readonly IFinancingPartnerService financingPartnerService;
        private readonly IWarehouseClient warehouseClient;
        private readonly IDialogHandler dialogHandler;
        private readonly ITokenManager tokenManager;
        private readonly AutoMapper.IMapper mapper;
        private readonly ApiClients.SalePricesAPI.Interfaces.IPriceClient priceClient;
        /// <summary>
        /// Task table for the order. It starts null, unlike the lists further down.
        /// </summary>
        private System.Data.DataTable dtOrderTasks;
        private int StartTime;
        private readonly ICountryAddressClient countryAddressClient;

        /// <summary>
        /// Static, so one value is shared by every RFrmOrder instance. Each form built with the
        /// second constructor overwrites it for all forms already open. The parameterless
        /// constructor leaves it at whatever value it last had.
        /// </summary>
        private static int _orderTypeId { get; set; }
        /// <summary>
        /// Starts as an empty list so code can iterate it without a null check. The second
        /// constructor replaces it with the caller's own list reference, so later changes to that
        /// list by the caller or the form are visible to both.
        /// </summary>
        private readonly List<int> redeemedContracts = new List<int>();
        /// <summary>
        /// Readonly but still assignable in the constructor. It stays false unless the operator and
        /// access check there passes.
        /// </summary>
        private readonly bool CustomerFollowupEnabled = false;

        private List<CustomerContractDTO> companyContracts = new List<CustomerContractDTO>();
        private List<Product> contractProducts = new List<Product>();
        private List<FinancingPartner> financingPartners = new List<FinancingPartner>();
        private SupportDataDTO supportData = null;
        /// <summary>
        /// The four nullable dates start null, meaning no previous porting, mobile, installation or
        /// ADSL date has been recorded yet.
        /// </summary>
        private DateTime? oldPortingDate = null;
        private DateTime? oldMobilePorting = null;
        private DateTime? oldInstallation = null;
        private DateTime? oldAdsl = null;
        /// <summary>
        /// These tables and rows stay null until they are loaded. Code reading them must expect
        /// null before that point.
        /// </summary>
        private DataTable dtProducts = null;
        private DataTable dtOrders = null;
        private DataTable dtCustomerFollowup = null;
        private DataTable dtCustomerFollowUpReasons = null;
        private DataTable dtOrderlines = null;
        private DataTable dtCompany = null;
        private DataTable dtDepartments = null;
        private DataTable dtProductCommisionAllowed = null;
        private DataTable dtLeasingDuration = null;
        private DataTable dtWLOperators = null;
        private DataRow rowOrder = null;
        private DataRow rowCustormerFollowup = null;
        private bool isContract = false;
        private bool contractLoaded = false;
        private bool changingEndDate = false;
        private Contract contractData = null;
        /// <summary>
        /// Internal rather than private, so other types in the same assembly can read or replace
        /// the form's DataSet.
        /// </summary>
        internal DataSet ds = null;
        /// <summary>
        /// Public flags set from outside the form. EnableWizard defaults to true, and only the
        /// second constructor turns it off.
        /// </summary>
        public bool EnableWizard = true;
        public bool IsReverseOrder = false;
        public bool isSameUserChanged = false;
        public bool ShouldCreateDeliveryNote = false;
        /// <summary>
        /// Null means the order has no credit order reference.
        /// </summary>
        public int? CreditOrderReferenceID = null;
        public int loctaiondId = 0;
        private int OrderCompany = 0;
        private int leasingInvoiceCompany = 0;
        bool isReadOnly = false;
        bool isInvoicedOverride = false;
        bool isUserAction = false;
        bool useContracts = false;

        /// <summary>
        /// These lists start empty rather than null, so loops and LINQ over them work before any
        /// data is fetched.
        /// </summary>
        private List<OrderProductPriceDTO> priceList = new List<OrderProductPriceDTO>();
        private List<CustomerContractDTO> redeemedContractsFormatted = new List<CustomerContractDTO>();
        private List<CustomerContractDTO> contractsOnCompany = new List<CustomerContractDTO>();
        private List<WareOverviewDTO> waresOverview = new List<WareOverviewDTO>();
        public List<WareDTO> wares = new List<WareDTO>();
        private DataRow selectedCompanyRow = null;
        private string reportfile = null;
        private bool bTranslated = false;
        private bool refreshMainWindow = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The control fields from here to the constructor are null until InitializeComponent
        /// creates them. Any code that touches a control must run after that call.
        /// </summary>
        private Telerik.WinControls.UI.RadLabel label3;

        private Telerik.WinControls.UI.RadTextBox txtCreateDate;

        private Telerik.WinControls.UI.RadLabel label8;

        private Telerik.WinControls.UI.RadTextBox txtInvoiceDate;


        private Telerik.WinControls.UI.RadTextBox txtOrderDate;
        private Telerik.WinControls.UI.RadLabel label7;

        internal Telerik.WinControls.UI.RadLabel lblPhone;
        internal Telerik.WinControls.UI.RadLabel lblEmail;
        internal Telerik.WinControls.UI.RadLabel lblContact;
        internal Telerik.WinControls.UI.RadLabel lblAddressLine;
        internal Telerik.WinControls.UI.RadLabel lblPostalCode;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Telerik.WinControls.UI.RadButton button1;
        internal Telerik.WinControls.UI.RadLabel label1;
        internal Telerik.WinControls.UI.RadTextBox txtDescription;

        private Telerik.WinControls.UI.RadLabel label6;
        private Telerik.WinControls.UI.RadLabel label9;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.WinControls.UI.RadCheckBox chkLeasing;
        private Telerik.WinControls.UI.RadLabel lblCompanyClosed;

        internal Telerik.WinControls.UI.RadLabel label17;
        internal Telerik.WinControls.UI.RadTextBox txtDeliveryContact;
        internal Telerik.WinControls.UI.RadLabel label16;
        internal Telerik.WinControls.UI.RadTextBox txtDeliveryEmail;

        private Telerik.WinControls.UI.RadDateTimePicker radPortingDate;
        internal Telerik.WinControls.UI.RadLabel label14;
        private Telerik.WinControls.UI.RadDateTimePicker radDateInstallation;
        internal Telerik.WinControls.UI.RadLabel label19;
        private Telerik.WinControls.UI.RadDateTimePicker radDateADSL;
        internal Telerik.WinControls.UI.RadLabel label18;
        private Telerik.WinControls.UI.RadGridView gwOrder;


        /// <summary>
        /// Company combo types come from the elbeLix namespace rather than from Telerik directly.
        /// </summary>
        private elbeLix.RibbonCompanyComboBox radDropDownList1;


        private elbeLix.RadCompanyCombo rCmbCompany;
        private elbeLix.RadCompanyCombo rCmbSalesPersonCompany;
        private elbeLix.iRadDropDownList rCmbSalesMan;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private RadDateTimePicker radDateMobile;
        internal RadLabel radLabel1;
        private RadPageView radPagePageView1;
        private RadPageViewPage radPageViewPage1;
        private RadPageViewPage radPageViewPage2;
        private RadCompanyCombo cmbCoSalesPersonCompany;
        private iRadDropDownList cmbCoSalesman;
        private RadLabel radLabel2;
        private iRadDropDownList rddlDepartments;
        private RadLabel radLabelDepartment;
        private RadButton radButtonClearDepartment;
        private RadPageViewPage radPageViewPage3;
        private RadLabel lblSalesPerson;
        private RadLabel lblCoSales;
        private RadLabel lblCoSalesPersonCommisionContent;
        private RadLabel lblSalesPersonCommisionContent;
        private RadLabel lblSalesPersonCommision;
        private RadLabel lblCoSalesCommision;
        private RadLabel lblCoSalesPersonContent;
        private RadLabel lblSalesPersonContent;
        private RadTextBox txtDeliveryCompany;
        private RadLabel Label21;
        private RadLabel Label20;
        private RadLabel radLabel5;
        private RadTextBox txtDeliveryCountry;
        private RadLabel radLabel6;
        private RadTextBox txtDeliveryDistrict;
        private RadLabel radLabel8;
        private RadTextBox txtDeliveryAddress;
        private RadTextBox txtDeliveryPostalcode;
        private RadCompanyCombo radInvoiceCompany;
        private RadLabel radLabel7;
        internal RadTextBox txtInternalNotes;
        private RadLabel radLabel3;
        internal RadLabel radLabelNotes;
        internal RadTextBox txtNotes;
        private elbeLix.iRadDropDownList rddlLeasingDuration;
        private RadButton rbCopyCoSalesmanMail;
        private RadButton rbCopySalesmanMail;
        /// <summary>
        /// A plain Windows Forms link label among otherwise Telerik controls.
        /// </summary>
        private System.Windows.Forms.LinkLabel linkLabelChangeCompany;
        private RadPageViewPage radPageViewPage4;
        private RadButton btnRefreshCost;
        private RadMaskedEditBox txtBreakEven;
        private RadLabel lblBreakEven;
        private RadMaskedEditBox txtSavings;
        private RadLabel lblSavings;
        private RadMaskedEditBox txtInitialCost;
        private RadLabel lblInitialCost;
        private RadLabel lblMonth;
        private RadButton radButtonClearInvoiceCompany;
        private RadGridView packagesGrid;
        private RadLabel radLabel9;
        private System.Windows.Forms.PictureBox packageLoadingPicture;
        private RadCompanyCombo rcmbLeadsCompany;
        private RadLabel radLabel10;
        private RadLabel radLeadsLabel;
        private RadLabel radLabel11;
        private RadSpinEditor leadsProvision;
        private RadCompanyCombo cmbOrderedByCompany;
        private RadLabel orderedByLabel;
        private RadScrollablePanel radScrollablePanel1;
        private System.Windows.Forms.Panel panel1;
        private RadLabel label2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private RadLabel txtMonthlyFeeTotal;
        private RadLabel rlOrderTypes;
        private RadLabel label4;
        private elbeLix.iRadDropDownList rddlOrderTypes;
        private iRadDropDownList cmbStatus;
        private RadLabel radLabel4;
        private RadButton radButtonCreateInEconomics;
        private elbeLix.iRadDropDownList rddlOfferStatus;

        private RadTextBox txtProductTotal;
        private RadTextBox txtMonthlyTotal;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private iRadDropDownList rcmbLeadsPerson;


        private iRadDropDownList cmbOrderedByUser;
        private RadPageViewPage radPageContractView;
        private RadGroupBox radGroupBox3;
        private RadTextBox radContractBinding;
        private RadDateTimePicker radContractEndDate;
        private RadLabel radLblContarctContractBinding;
        private RadDateTimePicker radContractStartDate;
        internal RadLabel radLblContractStartDate;
        internal RadLabel radLblContractEndDate;
        private RadMaskedEditBox radContractOperatingExpenditure;
        private RadLabel radLblMonthlyOperating;
        private RadTextBox radContractNumber;
        private RadLabel radLblContractNumber;
        private RadGroupBox radGroupBox4;
        private RadGroupBox radGroupBox2;
        internal RadTextBox radContractNote;
        private RadTextBox radContractNotificationDays;
        private RadLabel radLblNotification;
        private RadButton radBtnRefreshProducts;
        private RadDateTimePicker radContractCancellationDate;
        private RadDateTimePicker radContractExtensionDate;
        internal RadLabel radLblCancellation;
        internal RadLabel radLblContarctExtensionDate;
        private RadDateTimePicker radContractExpiredDate;
        internal RadLabel radlblContractExpired;
        private RadCheckBox radContractShowNegative;
        private RadLabel radLblFinancing;
        private iRadDropDownList radDropFinancingPartner;
        private RadTextBox radAgreementNumber;
        private RadLabel radLblContractAgreementNumber;
        private RadCheckBox chkContract;
        private RadGridView radContractRedeemed;
        /// <summary>
        /// Lives on the follow-up page, which the constructor may remove from the page view. The
        /// field still exists either way, and its mouse-wheel and null setup always runs.
        /// </summary>
        private RadDateTimePicker DtpFollowupExpectedAcceptDate;
        private RadLabel LblFollowupReason;
        private RadLabel LblFollowupExpectedAcceptDate;
        private RadLabel LblFollowupProbability;
        private iRadDropDownList TxtFollowupProbability;
        /// <summary>
        /// Removed from radPagePageView1 in the constructor unless follow-up is enabled.
        /// </summary>
        private RadPageViewPage pageCustomerFollowUp;
        internal RadTextBox TxtFollowupComment;
        internal RadLabel radLabel18;
        private iRadDropdownMultiList RddlFollowupReasons;
        private RadLabel radLabel20;
        private RadTextBox txtFollowupCompetitor;
        private RadLabel radLabel19;
        private RadTextBox txtFollowupBinding;
        private RadLabel radLblType;
        private iRadDropDownList RadDropContractType;
        private RadGroupBox radGroupBoxContracts;
        private RadGridView radContractsOnCompany;
        private RadTextBox radTextBoxFinancingRate;
        private RadLabel radLabelFinancingRate;
        private RadLabel radLabel12;
        private iRadDropDownList radLocationsCombo1;
        private RadTextBox radIndexingTextBox;
        private RadLabel radLabel13;

        public RFrmOrder()
        {
            // Must run first, because every following line reads or writes designer-created
            // controls.
            InitializeComponent();
            // Each Resolve call asks the shared Autofac container for a registered implementation.
            // An unregistered service makes Autofac throw, so the form cannot be constructed
            // without these registrations.
            countryAddressClient = IOC.diContainer.Resolve<ICountryAddressClient>();
            customerContractsService = IOC.diContainer.Resolve<ICustomerContractsService>();
            dialogHandler = IOC.diContainer.Resolve<IDialogHandler>();
            tokenManager = IOC.diContainer.Resolve<ITokenManager>();
            warehouseClient = IOC.diContainer.Resolve<IWarehouseClient>();
            financingPartnerService = IOC.diContainer.Resolve<IFinancingPartnerService>();
            mapper = IOC.diContainer.Resolve<AutoMapper.IMapper>();
            priceClient = IOC.diContainer.Resolve<ApiClients.SalePricesAPI.Interfaces.IPriceClient>();

            // These four pickers first get the current time and are then set to a null value
            // further down. The contract and follow-up pickers receive only the null step.
            radDateMobile.Value = DateTime.Now;
            radPortingDate.Value = DateTime.Now;
            radDateADSL.Value = DateTime.Now;
            radDateInstallation.Value = DateTime.Now;

            // Turning off the mouse wheel on the pickers' text boxes stops the wheel from changing
            // a date while the user scrolls the panel.
            radDateMobile.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;
            radPortingDate.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;
            radDateADSL.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;
            radDateInstallation.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;
            DtpFollowupExpectedAcceptDate.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;

            // Setting NullableValue to null leaves each picker empty, so no date is present until
            // one is entered or loaded.
            radDateMobile.NullableValue = null;
            radPortingDate.NullableValue = null;
            radDateADSL.NullableValue = null;
            radDateInstallation.NullableValue = null;
            radContractEndDate.NullableValue = null;
            radContractExtensionDate.NullableValue = null;
            radContractCancellationDate.NullableValue = null;
            radContractExpiredDate.NullableValue = null;
            DtpFollowupExpectedAcceptDate.NullableValue = null;

            // The contract page tab is collapsed and the contract checkbox hidden, so contract
            // input is not reachable by default.
            radPageContractView.Item.Visibility = ElementVisibility.Collapsed;
            chkContract.Visible = false;

            // Follow-up is enabled only when the operator id is 1, 71 or 74 and the token manager
            // grants access to function 11098. For example, operator 71 with access keeps the
            // page, while operator 8 loses it. The && operator skips the access check entirely for
            // other operators.
            if (new[] { 1, 71, 74 }.Contains(jalvoTra.Helper.WLOperatorID) && tokenManager.ValidateEmployeeAccessToFunction(11098))
            {
                CustomerFollowupEnabled = true;
            }
            else
            {
                // The page object itself remains and the field still references it, but it is no
                // longer shown in the page view.
                radPagePageView1.Pages.Remove(pageCustomerFollowUp);
            }

            // Operator id 8 hides both the leasing checkbox and the leasing duration dropdown,
            // independent of the follow-up decision above.
            if (jalvoTra.Helper.WLOperatorID == 8)
            {
                chkLeasing.Visible = false;
                rddlLeasingDuration.Visible = false;
            }
        }

        /// <summary>
        /// Calling this() first runs the full setup of the parameterless constructor. The lines
        /// below then override its defaults.
        /// </summary>
        public RFrmOrder(List<int> redeemedContracts, int orderTypeId) : this()
        {
            // Stores the caller's list reference, replacing the empty default list.
            this.redeemedContracts = redeemedContracts;
            // Writes the static field, so the new order type also applies to other open RFrmOrder
            // forms.
            _orderTypeId = orderTypeId;
            // Turns the wizard off for forms opened with redeemed contracts.
            EnableWizard = false;
        }

        /// <summary>
        /// Exports only when the order grid is bound to a DataTable. For any other data source the
        /// method does nothing, and documentFormat is just passed through to the exporter.
        /// </summary>
        public override void OnExportToExcel(DocumentHelper.DocumentFormatExt documentFormat, bool noGrouping)
        {
            if (gwOrder.DataSource != null && gwOrder.DataSource is DataTable)
            {
                // Copy gives a detached table. A DataTable can belong to only one DataSet, so
                // adding the bound table itself would throw if it already sits in another set. The
                // copy also keeps the grid's table untouched.
                DataTable dataTable = (gwOrder.DataSource as DataTable).Copy();
                DataSet dataSet = new DataSet();
                dataSet.Tables.Add(dataTable);
                ExportTo exportTo = new ExportTo();
                // The form's Text is passed as the export name, together with the grid, which
                // ExportDataSetToExcel receives alongside the data.
                exportTo.ExportDataSetToExcel(documentFormat, Text, dataSet, gwOrder);
            }
        }
    }
}
