/*
 * Hosts the application's main ribbon window, and its constructor builds the window in three
 * timed, logged phases. First it starts the half-hourly update check, registers two filter
 * widgets, publishes the form through the static Instance and wires the ribbon and dock events.
 * Then it signs the user in, and only after a good sign-in does it load the field validation
 * rules. Themes load on the first click of the theme button. The ribbon toggles for filter row,
 * group panel and row count pass the click to the active program's child form and keep their own
 * state unchanged. The dock auto-hide handlers keep the details tool window's drawing and the
 * DetailsWindowOpen flag in step.
 */
using System;
using System.Collections.Generic; //  Lists and Dictionaries
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DependencyInjection;
using jalvoTra.Classes;
using jalvoTra.Helpers;
using jalvoTra.Interfaces;
using jalvoTra.Update;
using elbeLix;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Input.Touch;
using Translations.Interfaces;
using Translations.Interfaces.Services;
using ApiClients.CompanyServiceAPI;
using Translation = Translations.Translation;
using ColumnFormattings.Interfaces;

namespace jalvoTra
{
    public partial class RadMain : RadRibbonForm
    {
        /// <summary>
        /// Services injected through the constructor; they are stored only after the update timer
        /// has been set up, and before the form's components are created.
        /// </summary>
        private readonly DependencyInjection.IRegistryHandler registryHandler;
        private readonly jalvoTra.Authentication.LoginHandler loginHandler;
        private readonly Microsoft.Extensions.Configuration.IConfiguration configuration;

        private readonly ITranslationHandler translationHandler;
        private readonly ILanguageService languageService;

        private readonly IColumnFormattingHandler columnFormattingHandler;
        
        private readonly global::ApiClients.CallAPI.Interfaces.ICallClient callClient;
        private readonly ICompanyAnonymousCallsClient companyAnonymousCallsClient;
        
        /// <summary>
        /// Static and shared by the whole process, so whatever sets them affects every user of
        /// RadMain, not just one instance.
        /// </summary>
        public static Type ServiceType;
        public static Type RemoteActionType;
        public static IOpenFormHandler OpenFormHandler;



        internal static string VersionStr;

        /// <summary>
        /// Passes a file name to the attachment host panel held in attachedFileHost1.
        /// </summary>
        public void AddFileInner(string filename) { attachedFileHost1.AddFile(filename); }
        /// <summary>
        /// Adds an already stored file, identified by its ID, to the attachment host's list of
        /// attached files, without going through AddFile.
        /// </summary>
        public void AddFileToAttachmentList(int fileID, string fileName) { attachedFileHost1.AddFileToAttachedFiles(fileID, fileName); }

        /// <summary>
        /// Reads and writes the static Helper.ZalmenixData, so every user of Helper sees the same
        /// service client.
        /// </summary>
        internal  global::WCFOrderServiceApi.WCFOrderService cli { get { return Helper.ZalmenixData; } set { Helper.ZalmenixData = value; } }

        public const int ACCESS_LEVEL_SUPPORTER = 5;

        public string Theme;

        /// <summary>
        /// Starts false; it can be set by any caller through its public setter while a layout is
        /// being applied.
        /// </summary>
        public bool IsLayoutLoading { get; set; } = false;

        /// <summary>
        /// Window positions keyed by a string name; the dictionary starts empty and belongs to this
        /// form instance.
        /// </summary>
        public Dictionary<string, WindowPosition> window_positions = new Dictionary<string, WindowPosition>();
        /// <summary>
        /// Created with the form, so the AddFile members above can use it before anything else is
        /// loaded.
        /// </summary>
        public AttachedFileHost4Rad attachedFileHost1 = new AttachedFileHost4Rad();
        #region hosted csharp control functions

        ERPNote.ERPNoteHosted _noteHosted = null;

        #endregion

        // alle åbne programs
        public System.Collections.Generic.List<Rad3Program> hOpenPrograms = new System.Collections.Generic.List<Rad3Program>();
        /// <summary>
        /// The program currently shown; the toggle and dock handlers below read it through
        /// Currentprogram and do nothing when it is null.
        /// </summary>
        Rad3Program currentprogram = null;
        Rad3Program lastAttachmentprogram;
        /// <summary>
        /// Stays null unless update checking is enabled and no update is already pending when the
        /// constructor runs.
        /// </summary>
        private System.Windows.Forms.Timer UpdateCheck { get; set; }



        /// <summary>
        /// Menu items keyed by an integer ID; the dictionary is readonly, but its contents can
        /// still change.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, Telerik.WinControls.UI.RadMenuItem> menudic = new Dictionary<int, RadMenuItem>();

        /// <summary>
        /// Static image used for both the window icon and the home ribbon tab; when it is null,
        /// SetApplicationAndRibbonLogo leaves the default icon and tab image in place.
        /// </summary>
        static public Image Image;

        private Telerik.WinControls.UI.RadDesktopAlert rda = null;

        private CallInfoType cit;
        System.Windows.Forms.Timer servertLastTimeGeneratedTimer = null;

        /// <summary>
        /// Public and writable, so code outside this form can set it.
        /// </summary>
        public bool isLoginSucceded = false;

        /// <summary>
        /// Set to true only when the sign-in in the constructor fails; the form is then closed at
        /// once, so the code that created it can check this flag right after construction.
        /// </summary>
        public bool CancelAtLogin { get; private set; } = false;

        public event RadMain.OnUserLoggedOutDelegate OnUserLoggedOut;
        public event RadMain.OnExitDelegate OnExit;

        private List<ToolWindow> lstTw = null;
        private IpOfficeGridLayout GridLayouts = null;
        /// <summary>
        /// Milliseconds from Environment.TickCount taken in the constructor; TickCount wraps after
        /// about 24.9 days of system uptime, so a difference taken from it can come out negative.
        /// </summary>
        private int StartTime = 0;
        private int CurrentLoadTime = 0;
        private string extensionOverride = null;
        private bool switchCompany = false;
        private readonly MyShortcutProvider shortcutProvider = null;
        /// <summary>
        /// Maps a string key to a pair: a check function and a message text.
        /// </summary>
        private readonly Dictionary<string, (Func<bool>, string)> FormsNeedControl = new Dictionary<string, (Func<bool>, string)>();
        private Point OldLocation = new Point(0, 0);
        private bool IsStartMoving = true;
        private List<FloatingWindow> flowWinList = null;
        private DockState dockStateofDetailPanel = DockState.Docked;
        private string lastphonenumber = string.Empty;
        /// <summary>
        /// Nullable, so "not yet read" (null) can be told apart from an explicit true or false.
        /// </summary>
        private bool? _autoChangeCompany = null;
        private System.ComponentModel.IContainer components = null;

        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private ToolWindow toolWindow1;
        private DocumentContainer documentContainer1;
        private ToolTabStrip toolTabStrip2;
        internal Telerik.WinControls.UI.RadRibbonBar RadRibbonBar1;
        internal Telerik.WinControls.UI.RibbonTab RibbonHomeTab;
        internal Telerik.WinControls.UI.RadRibbonBarGroup ribbonBarGroupSetup;
        internal Telerik.WinControls.UI.RadRibbonBarButtonGroup RadRibbonBarButtonGroup4;
        internal Telerik.WinControls.UI.RadDropDownButtonElement radLanguage;
        internal Telerik.WinControls.UI.RadRibbonBarGroup ribbonBarGroupSearch;
        internal Telerik.WinControls.UI.RadRibbonBarButtonGroup RadRibbonBarButtonGroup6;
        internal Telerik.WinControls.UI.RadButtonElement radButonSearchInCompanies;
        internal Telerik.WinControls.UI.RadTextBoxElement radSearchInCompanies;
        internal Telerik.WinControls.UI.RadRibbonBarGroup tBtnShowExport;
        internal Telerik.WinControls.UI.RadRibbonBarButtonGroup RadRibbonBarButtonGroup5;
        internal Telerik.WinControls.UI.RadDropDownButtonElement radSortingAZ;
        internal Telerik.WinControls.UI.RibbonBarGroupSeparator RibbonBarGroupSeparator1;
        internal Telerik.WinControls.UI.RadDropDownButtonElement radSortingZA;
        internal Telerik.WinControls.UI.RadButtonElement radSearchButton;
        internal Telerik.WinControls.UI.RadTextBoxElement radSearchBox;
        internal Telerik.WinControls.UI.RibbonTab RibbonTab2;
        internal Telerik.WinControls.UI.RadRibbonBarGroup RadRibbonBarGroup2;
        internal Telerik.WinControls.UI.RadRibbonBarButtonGroup RadRibbonBarButtonGroup2;
        internal Telerik.WinControls.UI.RadSplitButtonElement radThemeButton;
        internal Telerik.WinControls.UI.RadButtonElement radBtnNew;
        internal Telerik.WinControls.UI.RadButtonElement radBtnSave;
        internal Telerik.WinControls.UI.RadButtonElement radBtnPrint;
        internal Telerik.WinControls.UI.RadButtonElement radBtnRefresh;
        internal Telerik.WinControls.UI.RadMenu RadMenu1;
        private elbeLix.RibbonCompanyComboBox radCompanyButton;
        private Telerik.WinControls.UI.RadLabelElement radServerLabel;
        private Telerik.WinControls.UI.RadLabelElement radUpdateLabel;
        private Telerik.WinControls.UI.RadLabelElement radAnonymousInboundCallslabel;
        private Telerik.WinControls.UI.RadRibbonBarGroup radRibbonBarGroup10;
        internal Telerik.WinControls.UI.RadToggleButtonElement radToogleFilterRow;
        internal Telerik.WinControls.UI.RadToggleButtonElement radToggleRowCount;
        private Telerik.WinControls.UI.RadRibbonBarGroup radRibbonBarGroup12;
        private Telerik.WinControls.UI.RadButtonElement radGroupCollapse;
        private Telerik.WinControls.UI.RadButtonElement radGroupExpandAll;
        private Telerik.WinControls.UI.RadRibbonBarGroup radRibbonBarGroup11;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonElement1;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonElement2;
        internal Telerik.WinControls.UI.RadToggleButtonElement radToogleGroupPanel;
        private ToolTabStrip toolTabStrip3;
        private ToolWindow toolAttachmentWindow;
        private Telerik.WinControls.UI.RadDesktopAlert radDesktopAlert1;
        private ToolTabStrip toolTabStrip4;
        private Telerik.WinControls.UI.RadRibbonBarGroup rrbarExport;
        public ToolWindow toolWindow2;
        private RadDock radDock1;
        private Telerik.WinControls.UI.RadLabelElement radMemoryLabel;
        private Telerik.WinControls.RootRadElement object_4f13e72e_5f12_4979_81f0_c6cb73917956;
        private Telerik.WinControls.UI.RadDropDownButtonElement radSaveSetup;
        private Telerik.WinControls.UI.RadMenuItem radMenuSaveSetup;
        private Telerik.WinControls.UI.RadMenuItem radMenuSaveLayout;
        private Telerik.WinControls.UI.RadDesktopAlert RadDeskTopShowCall;
        private Telerik.WinControls.UI.RadButtonElement radButtonElement2;
        private Telerik.WinControls.UI.RadButtonElement radButtonElement3;
        private Telerik.WinControls.UI.RadDropDownButtonElement radOpenSetup;
        private Telerik.WinControls.UI.RadMenuItem radMenuOpenLayoutSeup;
        private Telerik.WinControls.UI.RadMenuItem radMenuOpenSetup;
        private Telerik.WinControls.UI.RadMenuItem radMenuSaveAsLayout;
        private Telerik.WinControls.UI.RadRibbonBarGroup radCallDetailsBarGroup;
        private Telerik.WinControls.UI.RadRibbonBarGroup radPivotTableBarGroup;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonShowPivotFieldList;
        private Telerik.WinControls.UI.RadDropDownButtonElement radDropDownButtonElement1;
        private Telerik.WinControls.UI.RadMenuItem radMenuItemSaveDefaultPivot;
        private Telerik.WinControls.UI.RadMenuItem radMenuItemLoadDefaultPivot;
        private Telerik.WinControls.UI.RadMenuItem radMenuItemSavePivotLayout;
        private Telerik.WinControls.UI.RadMenuItem radMenuItemLoadPivotLayout;
        private Telerik.WinControls.UI.RadRibbonBarGroup radRibbonBarCustomSearch;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup1;
        private Telerik.WinControls.UI.RadButtonElement radCustomSearchButton;
        private Telerik.WinControls.UI.RadTextBoxElement radCustomSearchBox;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup3;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup7;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonExportVisual;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonTabular_Compact;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonFirst_Last;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonShowGraph;
        private DockWindowPlaceholder dockWindowPlaceholder1;
        private DockWindowPlaceholder dockWindowPlaceholder2;
        private DockWindowPlaceholder dockWindowPlaceholder3;
        private Telerik.WinControls.UI.RadButtonElement rBtnPhone;
        private Telerik.WinControls.UI.RadDropDownButtonElement rBtnShowCompany;
        private Telerik.WinControls.UI.RadDropDownButtonElement rBtnCreateTask;
        private Telerik.WinControls.UI.RadButtonElement rBtnAddToCompany;
        private Telerik.WinControls.UI.RadRibbonBarGroup radRibbonBarGroup1;
        private Telerik.WinControls.UI.RadToggleButtonElement toggleBtnShowCallInfo;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup8;
        private Telerik.WinControls.UI.RadButtonElement radBtnExportToExcel;
        private Telerik.WinControls.UI.RadButtonElement radBtnExportToCsv;
        private Telerik.WinControls.RadThemeManager radThemeManager1;
        private Telerik.WinControls.UI.RadToggleButtonElement toggleBtnShowExport;
        private Telerik.WinControls.UI.RadToggleButtonElement toggleBtnAutoChangeCompany;
        private Telerik.WinControls.UI.RadRibbonBarGroup rbgSearchMenu;
        private Telerik.WinControls.UI.RadButtonElement btnSearchMenuSearch;
        private Telerik.WinControls.UI.RadTextBoxElement txtSearchMenuSearch;
        private Telerik.WinControls.UI.RadButtonElement radBtnExportToExcelNoGrouping;
        private System.Windows.Forms.Integration.ElementHost doNOTdelete;
        private Telerik.WinControls.UI.RadToggleButtonElement toggleBtnIntelligentSearch;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup12;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup11;
        private Telerik.WinControls.UI.RadToggleButtonElement toggleBtnReloadActiveWindows;
        private Telerik.WinControls.UI.RadToggleButtonElement toggleBtnShowMakeCall;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonElement3;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonElement4;
        private Telerik.WinControls.UI.RadToggleButtonElement toggleBtnShowCallCompany;
        private Telerik.WinControls.UI.RadRibbonBarGroup radRibbonBarGroupMakeCall;
        private Telerik.WinControls.UI.RadButtonElement radButtonCallCustomer;
        private Telerik.WinControls.UI.RadButtonElement btnElementServerStatus;
        private Telerik.WinControls.UI.RadLabelElement lblElementServerName;
        private Telerik.WinControls.UI.RadToggleButtonElement toggleBtnOnlyActiveCompanies;
        private Telerik.WinControls.UI.RadButtonElement radButtonPopupComment;
        private Telerik.WinControls.UI.RadLabelElement radLabelOpstart;
        private Telerik.WinControls.UI.RadRibbonBarGroup radRibbonBarGroup4;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup10;
        private Telerik.WinControls.UI.RadButtonElement radBtnCloseDetails;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleShowDetails;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleButtonShowAll;
        private Telerik.WinControls.UI.RadRibbonBarButtonGroup radRibbonBarButtonGroup13;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleDetailRight;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleDetailLeft;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleDetailTop;
        private Telerik.WinControls.UI.RadToggleButtonElement radToggleDetailBottom;
        private Telerik.WinControls.UI.RadMenuItem mnItemShowRelease;
        private Telerik.WinControls.UI.RadMenuItem mnItemUpdate;
        private Telerik.WinControls.UI.RadMenuItem mnItemUpdateCheck;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem1;
        private Telerik.WinControls.UI.RadMenuItem mnItemLogout;
        private Telerik.WinControls.UI.RadMenuItem mnItemExit;
        private Telerik.WinControls.UI.RadCheckBoxElement radWCCheckbox;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Integration.ElementHost detailsElementHostWpf;


        /// <summary>
        /// Instance is set in the constructor
        /// </summary>
        public static RadMain Instance;

        public RadMain(IRegistryHandler registryHandler, jalvoTra.Authentication.LoginHandler loginHandler, Microsoft.Extensions.Configuration.IConfiguration configuration, ITranslationHandler translationHandler, ILanguageService languageService, IColumnFormattingHandler columnFormattingHandler, global::ApiClients.CallAPI.Interfaces.ICallClient callClient, ICompanyAnonymousCallsClient companyAnonymousCallsClient)
        {

            // A single stopwatch times the three startup phases (update check, component setup,
            // sign-in); Restart between the phases makes each log entry report only its own phase.
            System.Diagnostics.Stopwatch elapsedMessurer = new System.Diagnostics.Stopwatch();
            elapsedMessurer.Start();

            this.configuration = configuration;

            // The timer is made only when update checks are turned on in configuration and no
            // update is already known; Interval 1800000 ms is 1,800 s, which is 30 minutes between
            // ticks.
            if (UpdateHandler.DoUpdateCheck(configuration) && !UpdateHandler.HasUpdate)
            {
                UpdateCheck = new System.Windows.Forms.Timer() { Interval = 1800000, Enabled = true };
                UpdateCheck.Tick += UpdateCheck_Tick;
                UpdateCheck.Start();
            }

            // A structured log entry; the literal "ipofficeload" is passed as a fixed tag value,
            // so these startup timing entries can be filtered together.
            Logger.Log.Information("{SystemName} - Initializing UpdateCheck and checking for updates on load took {ElapsedMilliseconds} ms for user: {Username} from machine {MachineName} - {ipofficeload} - {SessionUniqueID} - Free memory: {AvailableMemory} ", Helper.SystemName, elapsedMessurer.ElapsedMilliseconds, Helper.Username, Environment.MachineName, "ipofficeload", Helper.SessionUniqueID, Helper.GetAvailableMemory());



            elapsedMessurer.Restart();

            // These global Telerik switches are set before InitializeComponent, so every control
            // it creates is built with touch input, UI automation and DPI scaling turned off.
            TouchManager.IsTouchEnabled = false;
            AutomationManager.AutomationMode = AutomationMode.Disabled;
            RadControl.EnableDpiScaling = false;

            this.registryHandler = registryHandler;
            this.loginHandler = loginHandler;
            this.translationHandler = translationHandler;
            this.languageService = languageService;
            this.columnFormattingHandler = columnFormattingHandler;
            this.callClient = callClient;
            this.companyAnonymousCallsClient = companyAnonymousCallsClient;

            // Recorded after the update-check phase, so times measured from StartTime leave that
            // phase out.
            StartTime = System.Environment.TickCount;

            // Registers the company/operator filter widget with ID 1; its ClassName is a type name
            // held as a string, and Parameters lists the field names that widget is given.
            Widgets.Add(new Rad3Widget
            {
                ClassName = "jalvoTra.RadFilterViewCompanyWlOperatorItem",
                ID = 1,
                Name = "Company WLOperator filter",
                Parameters = new string[] { "CompanyField", "EmployeeComBo" },
            });
            // Registers the employee filter with ID 2; its only parameter, IncludeClosed, controls
            // whether closed employees are included.
            Widgets.Add(new Rad3Widget
            {
                ClassName = "jalvoTra.RadFilter.RadFilterViewEmployeeItem",
                ID = 2,
                Name = "Closed Employee filter",
                Parameters = new string[] { "IncludeClosed" },
            });
            // Assign our mothership.
            Instance = this;

            // Must come before the handler wiring below, because radDock1, radThemeButton and the
            // ribbon elements are only created inside InitializeComponent.
            InitializeComponent();
            // The three auto-hide events run in the order displaying, displayed, hiding; drawing
            // of the details window is suspended in the first and resumed in the second.
            radDock1.AutoHideWindowHiding += RadDock1_AutoHideWindowHiding;
            radDock1.AutoHideWindowDisplaying += RadDock1_AutoHideWindowDisplaying;
            radDock1.AutoHideWindowDisplayed += RadDock1_AutoHideWindowDisplayed;

            // Themes are loaded when the theme button is first clicked rather than at startup,
            // which keeps reflection over the theme assemblies out of form construction.
            radThemeButton.Click += LoadThemeComponents;

            // Ændre label og menupunkt for når der er update
            if (UpdateHandler.HasUpdate)
            {
                // When an update is already pending, the "check for updates" item is hidden and
                // the update label and the update command are shown instead.
                this.mnItemUpdateCheck.Visibility = ElementVisibility.Collapsed;
                this.radUpdateLabel.Visibility = ElementVisibility.Visible;
                this.mnItemUpdate.Visibility = ElementVisibility.Visible;
            }
            else
            {
                // With no update pending, the check item is shown only when checks are enabled; if
                // they are not, all three elements keep their designer visibility.
                if (UpdateHandler.DoUpdateCheck(configuration))
                {
                    this.mnItemUpdateCheck.Visibility = ElementVisibility.Visible;
                }
            }

            // The provider starts with one shortcut, Ctrl+F5.
            shortcutProvider = new MyShortcutProvider();
            shortcutProvider.Shortcuts.Add(new RadShortcut(Keys.Control, Keys.F5));

            SetApplicationAndRibbonLogo();

            // Lets startup code run as soon as the form and its ribbon exist, still before the
            // sign-in; when no handler is set, nothing is called.
            Program.OnRadMainCreated?.Invoke();

            // With KeyPreview on, the form receives key events before the focused child control,
            // which a form-level shortcut such as Ctrl+F5 needs.
            this.KeyPreview = true;

            // Set default activitated ribbon tab
            this.RibbonHomeTab.IsSelected = true;


            // From this point, Telerik message boxes take their texts from the application's own
            // localization provider.
            Telerik.WinControls.Localization.LocalizationProvider<Telerik.WinControls.RadMessageLocalizationProvider>.CurrentProvider = new jalvoTra.Classes.ErpRadMessageLocalizationProvider();


            // Handled on the arrow part only, so a click on the main part of these drop-down
            // buttons does not reach these handlers.
            this.rBtnCreateTask.ArrowButton.Click += RBtnCreateTask_Click;
            this.rBtnShowCompany.ArrowButton.Click += RBtnShowCompany_Click;

            // Lets the form change the dock's context menus before they are shown.
            ContextMenuService menuService = radDock1.GetService<ContextMenuService>();
            menuService.ContextMenuDisplaying += MenuService_ContextMenuDisplaying;

            // Uses ToggleStateChanging rather than a changed event, so the handlers can cancel the
            // toggle before its state flips.
            radToogleGroupPanel.ToggleStateChanging += RadToogleGroupPanel_ToggleStateChanging;
            radToogleFilterRow.ToggleStateChanging += RadToogleFilterRow_ToggleStateChanging;
            radToggleRowCount.ToggleStateChanging += RadToggleRowCount_ToggleStateChanging;

            Logger.Log.Information("{SystemName} - Initializing components and setting up events took {ElapsedMilliseconds} ms for user: {Username} from machine {MachineName} - {ipofficeload} - {SessionUniqueID} - Free memory: {AvailableMemory} ", Helper.SystemName, elapsedMessurer.ElapsedMilliseconds, Helper.Username, Environment.MachineName, "ipofficeload", Helper.SessionUniqueID, Helper.GetAvailableMemory());

            elapsedMessurer.Restart();

            // When the sign-in fails or is cancelled, the form marks CancelAtLogin, closes itself
            // and returns at once, so the validation rules and the sign-in timing below are
            // skipped.
            if (!loginHandler.StartLogin())
            {
                this.CancelAtLogin = true;
                this.Close();
                return;
            }

            // The field validation rules and their script functions, loaded once after the sign-in;
            // the table editor asks the user to accept a warning rule, so those rules are checked too.
            Helper.JScript = new JavaScriptValidation.JScript(
                MDIMain.GetDataTable("SELECT TableName, ColumnName, FunctionName, ErrorMessage, IsConfirm FROM FieldValidationRules WITH (NOLOCK)"),
                MDIMain.GetDataTable("SELECT FunctionName, Script FROM FieldValidationJScriptFunctions WITH (NOLOCK)"), true);

            // Logs the time of the sign-in phase, which includes loading the validation rules.
            Logger.Log.Information("{SystemName} - Logging in took {ElapsedMilliseconds} ms for user: {Username} from machine {MachineName} - {ipofficeload} - {SessionUniqueID} - Free memory: {AvailableMemory} ", Helper.SystemName, elapsedMessurer.ElapsedMilliseconds, Helper.Username, Environment.MachineName, "ipofficeload", Helper.SessionUniqueID, Helper.GetAvailableMemory());
            elapsedMessurer.Stop();
        }

        /// <summary>
        /// Runs its full body only once per form, guarded by hasLoadedThemes. It lists the Telerik
        /// theme DLLs in the startup folder and drops the blacklisted ones. It then loads each
        /// remaining assembly, creates and loads its first theme component type, and adds one menu
        /// item per theme name before opening the drop-down.
        /// </summary>
        private void LoadThemeComponents(object sender, EventArgs e)
        {

            if (hasLoadedThemes)
                return;

            // Only the application's own folder is searched, with a file pattern that takes just
            // the Telerik theme assemblies.
            List<string> l = Directory.GetFiles(Application.StartupPath, "Telerik.WinControls.Themes.*.dll").ToList();
            foreach (var themeName in BlacklistedThemes())
            {
                // Matching is a case-sensitive substring test on the full path, and only the first
                // matching path is removed for each blacklisted name.
                var assemblyLocationString = l.Where(x => x.Contains(themeName)).FirstOrDefault();
                if (!String.IsNullOrWhiteSpace(assemblyLocationString))
                {
                    l.Remove(assemblyLocationString);
                }
            }
            foreach (string location in l)
            {
                // Assembly.LoadFile loads from the exact path; loaded assemblies stay in the
                // process, which is one reason this runs only once.
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(location);
                // Takes the first type in the assembly that derives from RadThemeComponentBase; an
                // assembly with no such type is skipped.
                System.Type type = assembly.GetTypes().Where(t => typeof(Telerik.WinControls.RadThemeComponentBase).IsAssignableFrom(t)).FirstOrDefault();

                if (type != null)
                {
                    Telerik.WinControls.RadThemeComponentBase radThemeComponentBase = (Telerik.WinControls.RadThemeComponentBase)System.Activator.CreateInstance(type);
                    // Calling Load on the theme component registers its theme with Telerik, so the
                    // theme can then be applied by name.
                    radThemeComponentBase?.Load();
                }
            }

            List<string> strThemesNames = GetThemeNames();
            foreach (string themename in strThemesNames)
            {
                // The menu shows the translated theme name, and the untranslated name is passed as
                // the item's second constructor argument, so Theme_Click can get the real theme
                // name.
                RadMenuItem item = new RadMenuItem(Translation.GetTranslation(themename), themename);
                item.Click += Theme_Click;
                this.radThemeButton.Items.Add(item);
            }

            // Set only after every assembly and menu item is done; if something above throws, the
            // flag stays false and the next click tries again.
            hasLoadedThemes = true;

            // The click that started the loading opened an empty list, so the drop-down is opened
            // again here to show the items just added.
            this.radThemeButton.ShowDropDown();
        }
        /// <summary>
        /// Uses the static Image for both the window icon and the home tab image, and scales the
        /// tab image down to 16x16 when the source is taller than 16 pixels.
        /// </summary>
        void SetApplicationAndRibbonLogo()
        {
            this.ShowIcon = true;

            if (RadMain.Image != null)
            {

                // GetHicon needs a Bitmap, so the image is copied into one first, whatever format
                // Image has.
                Bitmap bmp = new Bitmap(RadMain.Image);
    
                this.Icon = System.Drawing.Icon.FromHandle(bmp.GetHicon());

                // The full-size image is set first, so when scaling below fails the tab still
                // shows the original image.
                this.RibbonHomeTab.Image = RadMain.Image;

                // Example: a 32x32 image is reduced to 16x16 for the tab while the window icon
                // keeps the full size; an image 16 pixels high or less is left as it is.
                if (RadMain.Image.Height > 16)
                {
                    // A scaling failure is swallowed on purpose, so a bad image cannot stop the
                    // form from starting.
                    try
                    {
                        this.RibbonHomeTab.Image = (Image)Helper.ScaleImage(RadMain.Image, 16, 16);
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Passes null to the active child's EnableRowCount and always cancels, so the ribbon
        /// button's own toggle state never changes through a click here.
        /// </summary>
        private void RadToggleRowCount_ToggleStateChanging(object sender, Telerik.WinControls.UI.StateChangingEventArgs args)
        {
            if (Currentprogram != null)
                Currentprogram.MdiChild.EnableRowCount(null);

            args.Cancel = true;
        }

        /// <summary>
        /// Same pattern as the row-count toggle: the active child form handles the filter row, and
        /// the button's state change is cancelled.
        /// </summary>
        private void RadToogleFilterRow_ToggleStateChanging(object sender, Telerik.WinControls.UI.StateChangingEventArgs args)
        {
            if (Currentprogram != null)
                Currentprogram.MdiChild.EnableFiltering(null);
            
            args.Cancel = true;
        }

        /// <summary>
        /// Passes the group panel toggle to the active child's ShowGroupPanel and cancels the
        /// button's own state change.
        /// </summary>
        private void RadToogleGroupPanel_ToggleStateChanging(object sender, Telerik.WinControls.UI.StateChangingEventArgs args)
        {
            if (Currentprogram != null)
                Currentprogram.MdiChild.ShowGroupPanel(null);   

            args.Cancel = true;
        }

        bool bischangedbyprogrammer = false;
        /// <summary>
        /// The company detail tool window; the auto-hide hiding handler checks it so the window is
        /// not hidden while its drop-down is open.
        /// </summary>
        ToolWindow twCompanyDetail = null;


        /// <summary>
        /// Runs after the details window (toolWindow2) has slid out. It resumes the drawing
        /// suspended in the displaying handler. For cloaked programs with a WPF view model, it also
        /// shows the hosted WPF element and tells the child form the details view is now visible.
        /// </summary>
        private void RadDock1_AutoHideWindowDisplayed(object sender, DockWindowEventArgs e)
        {
            if (toolWindow2 != null && e.DockWindow == toolWindow2 && toolWindow2.Controls.Count > 0)
            {
                ControlHelper.ResumeDrawing(toolWindow2);
                // Only cloaked programs that name a WPF view model use the WPF host; for any other
                // program, just drawing is resumed.
                if ((Currentprogram != null && Currentprogram.program.CommandType == (int)EnumCommandTypeId.Cloaked) && !string.IsNullOrWhiteSpace(Currentprogram.program.WpfViewModel))
                {
                    foreach (Control tc in toolWindow2.Controls)
                    {
                        // The hosted element is found by its Text value rather than by reference,
                        // so a control given another text stays hidden.
                        if (tc.Text == "elementHost1")
                        {
                            tc.Visible = true;
                        }
                    }
                
                    // Viser detalje filtergruppe
                    if (Currentprogram.ToolWindowContent != null)
                    {
                        // Called only when the program has tool window content, matching the check
                        // in the displaying handler.
                        Currentprogram.MdiChild.DetailsViewDisplayed();
                    }
                }
            }
        }

        /// <summary>
        /// Runs before toolWindow2 slides out. For cloaked programs with a WPF view model, it
        /// refreshes the details to the record selected in the form. When there is no tool window
        /// content, it asks the child form to show its own details dock and cancels this display.
        /// </summary>
        private void RadDock1_AutoHideWindowDisplaying(object sender, AutoHideWindowDisplayingEventArgs e)
        {
            if (toolWindow2 != null && e.NewWindow == toolWindow2 && Currentprogram != null && Currentprogram.program.CommandType == (int)EnumCommandTypeId.Cloaked && !string.IsNullOrWhiteSpace(Currentprogram.program.WpfViewModel))
            {
                // Detailgruppens data ændres så den passer til formens aktuelle valgte record:
                if (Currentprogram.ToolWindowContent != null)
                {
                    Currentprogram.MdiChild.DetailsViewDisplaying();
                }
                else
                {
                    // The cancel path hides toolWindow2 and returns before the code below, so
                    // DetailsWindowOpen stays unchanged and drawing is never suspended on this
                    // path.
                    Currentprogram.MdiChild.ShowDetailsDock();
                    toolWindow2.Hide();
                    e.Cancel = true;
                    return;
                }
            }

            // Drawing is suspended only when the window has controls; the displayed handler
            // resumes it under the same condition.
            if (toolWindow2 != null && e.NewWindow == toolWindow2 && toolWindow2.Controls.Count > 0)
            {
                DetailsWindowOpen = true;
                ControlHelper.SuspendDrawing(toolWindow2);
            }
        }

        /// <summary>
        /// True from the moment toolWindow2 starts to display until it starts to hide; set by the
        /// two auto-hide handlers around it.
        /// </summary>
        public bool DetailsWindowOpen = false;

        /// <summary>
        /// Cancels hiding of the company detail window while the drop-down of its first control is
        /// open, so a click inside that drop-down does not close the panel; for toolWindow2 it
        /// clears DetailsWindowOpen.
        /// </summary>
        private void RadDock1_AutoHideWindowHiding(object sender, DockWindowCancelEventArgs e)
        {
            if (e.NewWindow == twCompanyDetail && twCompanyDetail != null && twCompanyDetail.Controls.Count > 0) {
                e.Cancel = (twCompanyDetail.Controls[0] as CompanyDetails).IsDropDownVisible;
            }
            // Cleared here at the start of hiding, not after the window has gone, so code reading
            // the flag sees the window as closed during the hide animation.
            if (toolWindow2 != null && e.NewWindow == toolWindow2 && toolWindow2.Controls.Count > 0)
            {
                DetailsWindowOpen = false;
            }
        }
    }
}
