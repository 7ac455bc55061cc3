/*
 * Generic MDI child that hosts a WPF view in an ElementHost, with view model T built by a Caliburn
 * bootstrapper inside a per-form Autofac lifetime scope. Commands from the WinForms side, such as
 * refresh, save, search, filter, export, theme, language and company change, go one of two ways.
 * They become direct calls when T implements IBaseListViewModel, and for some commands
 * IBaseDetailViewModel. Otherwise they become events published on the bootstrapper's aggregator.
 * The Load handler rebuilds the bootstrapper, wires up the ribbon, applies filters and signals
 * load completion. The bootstrapper's ViewLoaded then runs subclass initialisation and hides the
 * busy icon. Closing the form closes the view model, unsubscribes and disposes the lifetime scope.
 */
using Events;
using Events.Enums;
using Autofac;
using Caliburn.Micro;
using jalvoTra.WPF;
using elbeLix;
using Mobiles.Presentation;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.Windows.Controls;
using Translations;
using WebOrderDB;
using WpfWinforms;

namespace jalvoTra
{
    public class WpfForm<T> : mdiChild, IHandle<BusyStateChangedEvent> where T : class
    {
        /// <summary>
        /// This scope is created in the container constructor, shared with the bootstrapper and the
        /// ribbon, and disposed in OnFormClosed.
        /// </summary>
        protected ILifetimeScope diContainerLifetimeScope;
        private ILogger logger;
        /// <summary>
        /// Holds the company the form last loaded for. OnRefresh compares it with
        /// Helper.CurrentCompany to detect a company switch.
        /// </summary>
        protected int companyId;

        /// <summary>
        /// This is replaced in WPF_Load. EventSender and ViewModel return null while it is null.
        /// </summary>
        protected WinformsCaliburnBootstrapper<T> bootStrapper;
        private ElementHostWithKeyDown wpfElementHost;
        public RadAdvanceDateTimeElement btnDateTime = null;
        public string btnDateName = "from-to-datetime";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors and Attributes
        /// <summary>
        /// Default Constructor for WPF-forms
        /// 
        /// All WPF-Forms has a ElementHost as the only control. Data is loaded when loaded is raised    
        /// </summary>
        public WpfForm()
        {
            // The theme is set before InitializeComponent so the hosted WPF content is created
            // under the application's current theme.
            StyleManager.ApplicationTheme = ThemeManager.FromName(Themes.GetTelerikWpfThemeName(RadMain.Instance.Theme));
            InitializeComponent();
            // Capturing the company here gives OnRefresh a baseline for its company-change check.
            companyId = Helper.CurrentCompany;
        }

        public WpfForm(Autofac.IContainer container)
            : this()
        {
            diContainerLifetimeScope = container.BeginLifetimeScope();
            this.Logger = container.Resolve<ILogger>();
            // This early bootstrapper makes EventSender usable between construction and Load.
            // WPF_Load discards it and builds a new one on the same scope.
            bootStrapper = new WinformsCaliburnBootstrapper<T>((ElementHost)this.wpfElementHost, diContainerLifetimeScope);
        }

        protected IEventAggregator EventSender
        {
            get
            {
                // This is null until a bootstrapper exists. PublishEvent logs instead of
                // publishing in that case.
                if (bootStrapper != null)
                    return bootStrapper.EventAggregator;
                return null;
            }
        }
        #endregion

        #region Log
        /// <summary>
        /// Logger for WpfForm classes
        /// </summary>
        protected ILogger Logger
        {
            get { return logger; }
            private set { logger = value; }
        }
        #endregion

        /// <summary>
        /// Gets the current generic ViewModel instance
        /// </summary>
        public T ViewModel
        {
            get
            {
                if (bootStrapper != null)
                    return bootStrapper.ViewModel;
                return null;
            }
        }

        /// <summary>
        /// Gets the spesific base list viewmodel instance casted to IBaseListViewModel
        /// </summary>
        public WpfControls.Interfaces.IBaseListViewModel BaseListViewModel
        {
            get
            {
                // Only the compile-time type T is inspected, by interface full name and through
                // reflection on every read. If T does not declare the interface, this returns null
                // even when the runtime view model implements it.
                Type[] myArr = typeof(T).GetInterfaces();

                if (myArr == null || !myArr.Any(x => x.FullName == typeof(WpfControls.Interfaces.IBaseListViewModel).FullName))
                    return null;

                return ViewModel as WpfControls.Interfaces.IBaseListViewModel;
            }
        }

        /// <summary>
        /// Gets the spesific base detail viewmodel instance casted to IBaseDetailViewModel
        /// </summary>
        public WpfControls.Interfaces.IBaseDetailViewModel BaseDetailViewModel
        {
            get
            {
                // Uses the same T-based check as BaseListViewModel, but for the detail interface.
                Type[] myArr = typeof(T).GetInterfaces();

                if (myArr == null || !myArr.Any(x => x.FullName == typeof(WpfControls.Interfaces.IBaseDetailViewModel).FullName))
                    return null;

                return ViewModel as WpfControls.Interfaces.IBaseDetailViewModel;
            }
        }

        public List<IpOfficeFilterLayout> Filter
        {
            get
            {
                return RadProgram.ToolWindowFilters;
            }
        }

        private void WPF_Load(object sender, EventArgs e)
        {
            // The icon is hidden in BootStrapperViewLoaded once the WPF view has loaded, unless a
            // busy event is still pending.
            ShowBusyIcon();

            bootStrapper = null;

            // Key handling moves from the form to the host so key presses inside the WPF content
            // still reach mdiChild_KeyDown.
            KeyDown -= new KeyEventHandler(mdiChild_KeyDown);
            wpfElementHost.KeyDown += new KeyEventHandler(mdiChild_KeyDown);

            // The new bootstrapper reuses the lifetime scope created in the constructor.
            bootStrapper = new WinformsCaliburnBootstrapper<T>((ElementHost)this.wpfElementHost, diContainerLifetimeScope);
            bootStrapper.ViewLoaded += new EventHandler(BootStrapperViewLoaded);
            if (RadProgram != null)
            {
                var b = RadProgram.GetRibbonClass;
                if (b != null)
                {
                    // The ribbon receives the new aggregator, so it must be assigned after the
                    // bootstrapper above is rebuilt.
                    if (b is IEventAggregatorHandler eventAggregatorHandler)
                    {
                        eventAggregatorHandler.EventAggregator = this.EventSender;
                    }

                    if (b is jalvoTra.RibbonClasses.IAutofacRibbon autofacRibbon)
                    {
                        autofacRibbon.DIContainer = this.diContainerLifetimeScope;
                    }


                    // The ribbon refreshes only after it has the aggregator and scope.
                    b.OnRefreshData();
                }
            }

            // The program definition is handed over before any filtering so the view model knows
            // its program while it handles filters.
            SetupBaseViewModel();
            SetupBaseDetailViewModel();
            SetDefaultFilter();
            // Only items with at least one checked value and with ComboData are applied. Their
            // values are converted to strings and keyed by the combo column name.
            foreach (IRadFilterViewItem r in RadProgram.FilterView.Filters)
            {
                List<object> values = r.GetCheckedValues();
                if (values.Any() && r.ComboData != null)
                {
                    var id = r.ComboData.ColumnName;
                    var value = values.Select(x => x.ToString()).ToList();
                    if (BaseListViewModel != null)
                    {
                        BaseListViewModel.HandleFiltering(id, value);
                    }
                    else
                    {
                        PublishEvent(new FilteringEvent(id, value));
                    }

                }
            }

            // Runs last, after definitions and filters are in place.
            WPF_LoadCompleted();
        }


        private void SetupBaseViewModel()
        {
            if (BaseListViewModel is null)
                return;

            WpfControls.ProgramDefinition programDefinition = new WpfControls.ProgramDefinition()
            {
                ProgramId = Program.ID,
                ProgramName = Program.MenuName,
                ExtensionStartNo = Program.ExtensionStartNo,
                PressKeyToRefresh = Program.PressF5ToRefresh ?? false,
                DefaultStartDateForm = Program.DefaultStartDateForm,
            };
            BaseListViewModel.SetProgramDefinition(programDefinition);
        }

        private void SetupBaseDetailViewModel()
        {
            if (BaseDetailViewModel == null)
                return;
            // Registers the refresh and title-change callbacks so the detail view model can drive
            // other windows and this form's title.
            BaseDetailViewModel.RefreshProgramByViewModelEvent += ViewModel_RefreshProgramByViewModelEvent;
            WpfControls.ProgramDefinition programDefinition = new WpfControls.ProgramDefinition()
            {
                ProgramId = Program.ID,
                ProgramName = Program.MenuName,
                ExtensionStartNo = Program.ExtensionStartNo,
                PressKeyToRefresh = Program.PressF5ToRefresh ?? false,
                DefaultStartDateForm = Program.DefaultStartDateForm,
            };
            BaseDetailViewModel.SetProgramDefinition(programDefinition);
            BaseDetailViewModel.ChangeProgramTextEvent += ViewModel_ChangeProgramTextEvent;

        }

        public virtual void ViewModel_ChangeProgramTextEvent(string text)
        {
            Text = text;
        }

        public virtual async void WPF_LoadCompleted()
        {
            if (BaseListViewModel != null)
            {
                // Priority runs list view model, then detail view model, then a LoadCompletedEvent
                // for anything else. All three use Helper.CurrentCompany, not the companyId field.
                await BaseListViewModel.HandleLoadCompleted(Program.ID, Helper.CurrentCompany);
            }
            else
                if (BaseDetailViewModel != null)
            {
                await BaseDetailViewModel.HandleLoadCompleted(Program.ID, Helper.CurrentCompany);
            }
            else
            {
                PublishEvent(new LoadCompletedEvent(Program.ID, Helper.CurrentCompany));
            }
        }

        public void SetDefaultFilter()
        {
            // ToDictionary throws ArgumentException if two saved filters share the same Identity.
            var keyValuevasLis = Filter.ToDictionary(x => x.Identity, x => x.StringValues);

            foreach (KeyValuePair<string, List<string>> keyvalue in keyValuevasLis)
            {
                if (BaseListViewModel != null)
                {
                    BaseListViewModel.HandleFiltering(keyvalue.Key, keyvalue.Value);
                }
                else
                {
                    PublishEvent(new FilteringEvent(keyvalue.Key, keyvalue.Value));
                }
            }
        }

        /// <summary>
        /// Method called when ViewLoaded event is raised.
        /// Can be used for initalization in WPF-forms
        /// </summary>
        protected virtual void OnBootStrapperViewLoaded() { }


        /// <summary>
        /// Handles the ViewLoaded event rasied by the BootStrapper
        /// </summary>
        private void BootStrapperViewLoaded(object sender, EventArgs e)
        {
            // Subclass initialisation runs before the icon is hidden, so its work counts as
            // loading time.
            OnBootStrapperViewLoaded();
            HideBusyIcon();
        }
        #region Events from Winforms
        #region theme
        protected override void OnThemeChanged()
        {
            // The theme is applied globally through StyleManager and then passed to the view
            // model, directly or by event.
            var telerikThemeName = Themes.GetTelerikWpfThemeName(RadMain.Instance.Theme);
            Telerik.Windows.Controls.Theme telerikTheme = ThemeManager.FromName(telerikThemeName);
            StyleManager.ApplicationTheme = telerikTheme;
            if (BaseListViewModel != null)
            {
                BaseListViewModel.HandleThemeChanged(telerikThemeName);
            }
            else
            {
                PublishEvent(new ThemeChangedEvent() { TelerikThemeName = telerikThemeName });
            }

        }
        #endregion


        /// <summary>
        /// Open a wpf form by type and given parameters
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected mdiChild OpenForm(Type viewModel, Dictionary<string, object> parameters = null)
        {
            // Delegates to the main window, which opens the WPF form for the given view model type
            // with the optional parameters.
            return RadMain.Instance.OpenWpfForm(viewModel, parameters);
        }

        /// <summary>
        /// Returns all defined parameters defined in the program setup system.
        /// </summary>
        protected Dictionary<string, object> Parameters
        {
            get
            {
                // This never returns null. With no program or parameter, callers get a fresh empty
                // dictionary.
                if (RadProgram != null && RadProgram.Parameter != null)
                    return RadProgram.Parameter.DataRow;
                else
                    return new Dictionary<string, object>();
            }
        }



        public override void OnFormClosed()
        {
            if (ViewModel != null)
            {
                // Only view models implementing IClose are asked to close.
                if (ViewModel is IClose v)
                    v.TryClose();
            }

            if (EventSender != null)
            {
                EventSender.Unsubscribe(this);
            }

            // Disposing the scope also disposes components it resolved, so nothing here may use
            // scope-resolved services after this line.
            diContainerLifetimeScope.Dispose();
        }


        public override void OnShowOnlyActiveCompaniesChanged()
        {
            // Always published as an event. There is no direct view model call for this setting.
            PublishEvent(new ShowOnlyActiveCompaniesEvent(ShowOnlyActiveCompanies));
        }

        public override async void OnCompanyChanged()
        {
            // Forms whose program has NoCompanyFilter ignore company changes entirely.
            if (RadProgram.program.NoCompanyFilter == true) return;

            if (HasChanges && BaseListViewModel != null)
            {
                // Yes saves first, No discards the unsaved edits, and Cancel keeps them and
                // stops the change.
                DialogResult choice = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"), Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    await BaseListViewModel.SaveData();
                }
                else if (choice == DialogResult.Cancel)
                {
                    return;
                }
            }
            else
                if (HasChanges && BaseDetailViewModel != null)
            {
                DialogResult choice = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"), Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);
                if (choice == DialogResult.Yes)
                {
                    await BaseDetailViewModel.SaveData();
                }
                else if (choice == DialogResult.Cancel)
                {
                    return;
                }
            }

            // Search is cleared first, so HandleSearch below runs only if new search text was set
            // while HandleChangeCompany was awaited.
            RadProgram.Search = string.Empty;
            // Updating the field keeps the next OnRefresh from treating this company as a change
            // again.
            companyId = Helper.CurrentCompany;
            if (BaseListViewModel != null)
            {
                await BaseListViewModel.HandleChangeCompany(companyId);
                if (!string.IsNullOrEmpty(RadProgram.Search))
                {
                    BaseListViewModel.HandleSearch(RadProgram.Search);
                }
            }
            else
            {
                PublishEvent(new CompanyChangedEvent(companyId));
            }

            // The base handler runs only on paths that did not return early through
            // NoCompanyFilter or Cancel.
            base.OnCompanyChanged();
        }

        public override async void OnRefresh(ipoRefreshReason reason)
        {
            if (HasChanges && BaseListViewModel != null)
            {
                // Unlike OnCompanyChanged, Cancel does not stop anything here: No and Cancel both
                // go on to refresh without saving.
                DialogResult choice = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"), Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    await BaseListViewModel.SaveData();
                }
            }
            else
                if (HasChanges && BaseDetailViewModel != null)
            {
                DialogResult choice = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"), Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);
                if (choice == DialogResult.Yes)
                {
                    await BaseDetailViewModel.SaveData();
                }
            }

            if (companyId != Helper.CurrentCompany)
            {
                // A company switch since the last load replaces the refresh. OnCompanyChanged is
                // async void and is not awaited, so NeedRefresh is cleared right away.
                OnCompanyChanged();
            }
            else
            {
                // The reason is converted through its integer value, so ipoRefreshReason and
                // RefreshReason must share numeric values.
                var reasonVal = (int)reason;
                var parameters = GetParameters();
                DateTime? fromDate = null;
                DateTime? toDate = null;
                if(parameters.ContainsKey("@from_date"))
                {
                    // DateTime.Parse uses the current culture and throws FormatException on text
                    // it cannot read.
                    fromDate = DateTime.Parse(parameters["@from_date"].ToString());
                }
                if(parameters.ContainsKey("@to_date"))
                {
                    toDate = DateTime.Parse(parameters["@to_date"].ToString());
                }
                var refreshEvent = new RefreshEvent(reason == ipoRefreshReason.ForceToRefresh, companyId, (RefreshReason)reasonVal);
                // The to date is copied only when a from date exists. A to date on its own is not
                // put on the event.
                if(fromDate is not null)
                {
                    refreshEvent.FromDate =fromDate ;
                    refreshEvent.ToDate = toDate;
                }
                if (BaseListViewModel != null)
                {
                    // The list view model receives the dates even when they are null.
                    await BaseListViewModel.HandleRefresh((RefreshReason)reasonVal, companyId, fromDate, toDate);
                }
                else
                {
                    PublishEvent(refreshEvent);
                }
            }
            NeedRefresh = false;
        }

        Dictionary<string ,object> GetParameters()
        {
            List<object> parameters = new List<object>();
            List<object> values = new List<object>();
            string snText = string.Empty;
            RadProgram.FillParameters(parameters,values, ref snText);
            Dictionary<string, object> parameterList = new Dictionary<string, object>();
            var mycounter = 0;
            foreach(var p in parameters)
            {
                if(parameterList.ContainsKey(p.ToString()))
                {
                    parameterList[p.ToString()] = values[mycounter];

                }
                else
                {
                    parameterList.Add(p.ToString(), values[mycounter]);
                }
                mycounter++;
            }
            return parameterList;
        }
        public override async void OnRefresh(ipoRefreshReason reason, DateTime fromDate, DateTime? toDate)
        {

            if (HasChanges && BaseListViewModel != null)
            {


                DialogResult choice = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"), Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);

                if (choice == DialogResult.Yes)
                {
                    await BaseListViewModel.SaveData();
                }

            }


            // This check is not an else branch. If T implements both interfaces, the user is asked
            // twice.
            if (HasChanges && BaseDetailViewModel != null)
            {
                DialogResult choice = RadMessageBox.Show(this, Translations.Translation.GetTranslation("Save changes ?"), Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);
                if (choice == DialogResult.Yes)
                {
                    await BaseDetailViewModel.SaveData();
                }
            }

             


            if (companyId != Helper.CurrentCompany)
            {
                OnCompanyChanged();
            }
            else
            {


                var reasonVal = (int)reason;
                if (BaseListViewModel != null)
                {
                    await BaseListViewModel.HandleRefresh((RefreshReason)reasonVal, companyId, fromDate, toDate);
                }
                else
                {
                    // The RefreshEvent always carries the given from date, with the to date
                    // possibly null.
                    PublishEvent(new RefreshEvent(reason == ipoRefreshReason.ForceToRefresh, companyId, (RefreshReason)reasonVal, fromDate, toDate));
                }
            }

            NeedRefresh = false;
        }

        public override bool OnSave()
        {
            // The view model's runtime type goes with the event so handlers can tell which view
            // model should save. Completion is not reported through the return value.
            PublishEvent(new SaveEvent(false, ViewModel.GetType()));

            return false;
        }

        public override bool OnSave(bool AllowRefresh)
        {
            PublishEvent(new SaveEvent(!AllowRefresh, ViewModel.GetType()));

            return false;
        }

        public override void SaveAndClose()
        {
            // True marks this save as one that closes the form afterwards.
            PublishEvent(new SaveEvent(true, ViewModel.GetType()));
        }

        public override bool OnRefreshBySearchBox(string searchtext)
        {
            if (BaseListViewModel != null)
            {
                BaseListViewModel.HandleSearch(searchtext);
            }
            else
            {
                PublishEvent(new TableSearchEvent(searchtext));
            }
            // Always reports true, whichever path handled the search.
            return true;
        }

        public override void OnNew()
        {
            if (BaseListViewModel != null)
            {
                BaseListViewModel.HandleNewEvent();
            }
            else
            {
                PublishEvent(new NewEvent());
            }
        }

        public override void OnShowGroupPanelClick()
        {
            if (BaseListViewModel != null)
            {
                BaseListViewModel.HandleShowGroupPanel();
            }
            else
            {
                PublishEvent(new ShowGroupPanelEvent());
            }

            // The base handler runs after the view model has been told.
            base.OnShowGroupPanelClick();
        }

        public override void OnShowRowCountClick()
        {
            // The base runs first here, so GridColumnLayout.ShowTotal is read after the base
            // method has returned.
            base.OnShowRowCountClick();
            if (BaseListViewModel != null)
            {
                BaseListViewModel.HandleShowRowCount();
            }
            else
            {
                PublishEvent(new ShowRowCountEvent(GridColumnLayout.ShowTotal));
            }
        }
        public override void ShowDetails()
        {
            base.ShowDetails();
            using (RegEdit r = new RegEdit())
            {
                // The ShowDetails setting is read from a RegEdit instance that is disposed right
                // after the event is published. False marks this as the non-docked variant.
                PublishEvent(new ShowDetailsEvent(r.ShowDetails, false));
            }
        }

        public override void ShowDetailsDock()
        {
            base.ShowDetailsDock();
            // The docked variant takes its flag from GridColumnLayout instead of RegEdit.
            PublishEvent(new ShowDetailsEvent(GridColumnLayout.ShowDetails, true));
        }

        public override void ShowAllDetails()
        {
            base.ShowAllDetails();
            using (RegEdit r = new RegEdit())
            {
                PublishEvent(new ShowAllDetailsEvents(r.ShowAllDetails));
            }
        }

        public override void ChangeDetailPosition()
        {
            base.ChangeDetailPosition();
            using (RegEdit r = new RegEdit())
            {
                // DetailsPosition is cast straight to MobileDetailsLocation, so the stored number
                // must match that enum's values.
                PublishEvent(new ChangeMobileDetailsLocationEvent((MobileDetailsLocation)r.DetailsPosition));
            }
        }

        public virtual void ViewModel_RefreshProgramByViewModelEvent(string viewModel, RefreshReason refreshReason = RefreshReason.ForceRefresh)
        {
            // Asks the main window to refresh every open window using the named view model. The
            // reason is converted through its integer value.
            RadMain.Instance.RefreshAllWindowsByViewModel(viewModel, (ipoRefreshReason)(int)refreshReason);
        }

        public override void OnExportToExcel(DocumentHelper.DocumentFormatExt documentFormat, bool noGrouping)
        {
            ExportDataFormat documentFormatExportData;
            switch (documentFormat)
            {
                case DocumentHelper.DocumentFormatExt.Csv:
                    documentFormatExportData = ExportDataFormat.Csv;
                    break;
                case DocumentHelper.DocumentFormatExt.Text:
                    documentFormatExportData = ExportDataFormat.Text;
                    break;
                case DocumentHelper.DocumentFormatExt.html:
                    documentFormatExportData = ExportDataFormat.Html;
                    break;
                case DocumentHelper.DocumentFormatExt.pdf:
                    documentFormatExportData = ExportDataFormat.Pdf;
                    break;
                case DocumentHelper.DocumentFormatExt.Xls:
                    documentFormatExportData = ExportDataFormat.Xls;
                    break;
                case DocumentHelper.DocumentFormatExt.Xlsx:
                    documentFormatExportData = ExportDataFormat.Xlsx;
                    break;
                // Formats outside the six mapped ones are ignored without exporting.
                default:
                    return;
            }

            if (BaseListViewModel != null)
            {
                // The flag is inverted, so noGrouping true exports without grouping.
                BaseListViewModel.HandleExportData(documentFormatExportData, !noGrouping);
            }
            else
            {
                PublishEvent(new ExportDataEvent(documentFormatExportData, !noGrouping));
            }
        }

        public override void TranslateNow()
        {
            base.TranslateNow();
            if (BaseListViewModel != null)
            {
                BaseListViewModel.HandleLanguageChanged(Translations.Translation.CurrentLanguage);
            }
            else
            {
                PublishEvent(new LanguageChanged(Translations.Translation.CurrentLanguage));
            }
        }

        public override void OnFiltering(string columnName, List<string> values)
        {
            if (BaseListViewModel != null)
            {
                BaseListViewModel.HandleFiltering(columnName, values);
            }
            else
            {
                PublishEvent(new FilteringEvent(columnName, values));
            }

            base.OnFiltering(columnName, values);
        }

        public override void Expand()
        {
            if (BaseListViewModel != null)
            {
                BaseListViewModel.HandleExpand(true);
            }
            else
            {
                PublishEvent(new ExpandToggleEvent(true));
            }

            base.Expand();
        }

        internal override void Collapse()
        {
            if (BaseListViewModel != null)
            {
                BaseListViewModel.HandleExpand(false);
            }
            else
            {
                PublishEvent(new ExpandToggleEvent(false));
            }

            base.Collapse();
        }
        #endregion

        protected virtual void PublishEvent(object eventObject)
        {
            if (EventSender != null)
            {
                // Events go out on the UI thread through the bootstrapper's aggregator.
                EventSender.PublishOnUIThread(eventObject);
            }
            else
            {
                // Without an aggregator, the event is dropped and an error naming the form and
                // event types is logged.
                if (this.Logger != null)
                    this.Logger.Error("EventAggregator is not set on {ClassName}, so PublishEvent {Event} could not be called.", this.GetType().FullName, eventObject.GetType().FullName);
            }
        }

        /// <summary>
        /// Set by BusyStateChangedEvent. While true, it keeps HideBusyIcon from hiding the wait
        /// icon.
        /// </summary>
        protected virtual bool IsBusy { get; set; }

        protected virtual void ShowBusyIcon()
        {
            // The icon is not shown again when already visible or when the program window is
            // disposed.
            if (RadProgram != null && !RadProgram.IsDisposed && !RadProgram.IsWaitIconVisible)
            {
                RadProgram.ShowWaitIcon();
            }
        }

        protected virtual void HideBusyIcon()
        {
            // While IsBusy is true, the icon stays up even after the view has loaded.
            if (!IsBusy && RadProgram != null && !RadProgram.IsDisposed)
            {
                RadProgram.HideWaitIcon();
            }
        }

        void IHandle<BusyStateChangedEvent>.Handle(BusyStateChangedEvent status)
        {
            // Events arrive only once something subscribes this instance to EventSender, as
            // MobilesDetail does when its view loads.
            IsBusy = status.IsBusy;
            if (IsBusy)
            {
                ShowBusyIcon();
            }
            else
            {
                HideBusyIcon();
            }
        }

        public override void OnRibbonComboValueChanged(string column, string newValue)
        {
            PublishEvent(new OnRibbonComboValueChangedEvent(Program.ID, column, newValue));
        }

        public override void RadFilterFilterChanged(object sender, StateChangedEventArgs args)
        {
            base.RadFilterFilterChanged(sender, args);

            // A null sender skips the event. Any other sender is cast to RadRadioButtonElement,
            // and a different type throws InvalidCastException.
            if (sender == null)
                return;
            var btn = (RadRadioButtonElement)sender;

            // The button's AccessibleName names the sort target, and the toggle state is sent as
            // its integer value.
            PublishEvent(new SortingChangedEvent(Program.ID, btn.AccessibleName, (int)args.ToggleState));
        }

        #region Methods that can be called directly from the MobilesDetail form
        public void ShowLoadTime(int startTime, int endTime, bool isFirstLoad)
        {
            // Only the elapsed span is passed on. For example, start 1200 and end 1500 report 300.
            RadMain.Instance.ShowLoadTime(endTime - startTime, isFirstLoad);
        }

        public void ChangeCompany(int companyId)
        {
            // The parameter shadows the companyId field, which is not updated here. If
            // Helper.CurrentCompany changes as a result, the next OnRefresh routes to
            // OnCompanyChanged.
            Helper.ChangeCompany(companyId);
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, not from a finalizer.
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
            this.wpfElementHost = new ElementHostWithKeyDown();
            this.SuspendLayout();
            // 
            // wpfElementHost
            // 
            this.wpfElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpfElementHost.Location = new System.Drawing.Point(0, 0);
            this.wpfElementHost.Name = "wpfElementHost";
            this.wpfElementHost.Size = new System.Drawing.Size(800, 450);
            this.wpfElementHost.TabIndex = 0;
            this.wpfElementHost.Text = "elementHost1";
            this.wpfElementHost.Child = null;
            // 
            // WpfForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.wpfElementHost);
            this.Name = "WpfForm";
            this.Text = "WpfForm";
            this.Load += new System.EventHandler(this.WPF_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
