/*
 * A Caliburn.Micro screen base class for list and grid views. It subscribes to the event
 * aggregator when constructed and routes each handled message to a virtual method that subclasses
 * can override; several messages map to empty hooks. Change-notifying properties carry the search
 * text, the row-count and group-panel toggles, expand state, theme, timing and per-column filters
 * that the view binds to. Loading runs through LoadData, whose base version only calls FilterData.
 * Layout, export, expand and translation are forwarded to optional view interfaces, while closing,
 * load-time display and search changes go out through C# events.
 */
using Microsoft.Extensions.Configuration;
using System.IO;
using System.Threading.Tasks;
using System;
using System.Linq;
using Caliburn.Micro;
using WpfControls.Interfaces;
using Events;
using Telerik.Windows.Controls;
using Events.Delegates;
using static Events.Delegates.ProgramDelegates;
using System.Collections.Generic;
using Events.Enums;

namespace WpfControls {

	public class CommonListViewModel : Screen, IBaseListViewModel,
		IHandle<RefreshEvent>,
		IHandle<TableSearchEvent>,
		IHandle<ThemeChangedEvent>,
		IHandle<ShowGroupPanelEvent>,
		IHandle<ShowRowCountEvent>,
		IHandle<ExportDataEvent>,
		IHandle<ExpandToggleEvent>,
		IHandle<LanguageChanged>,
		IHandle<NewEvent>,
		IHandle<SaveEvent>,
		IHandle<FilteringEvent>,
		IHandle<CompanyChangedEvent>,
		IHandle<LoadCompletedEvent>,
		IHandle<OnRibbonComboValueChangedEvent>,
		IHandle<ShowDetailsEvent>,
		IHandle<OnCustomSearchEvent>,
		IHandle<SortingChangedEvent> {

		/// <summary>
		/// Maps a column name to the values it is filtered by. HandleFiltering edits this map in
		/// place without raising a change notification.
		/// </summary>
		private Dictionary<string, List<string>> filters = new Dictionary<string, List<string>>();
		private int companyId = 0;
		private int employeeId = 0;
		private WpfControls.Layout.ITranslateView translateView;
		private string searchText;
		private string rowCountText = "";
		private string activeCountText = "";
		private bool showRowCount;
		private bool showGroupPanel;
		private bool expandGroups = false;
		private Theme telerikTheme = null;
		private bool showBusyIndicator;
		private int startTime;
		private int endTime;
		private bool firstLoad = true;
		/// <summary>
		/// Holds every view that Translate will reach. Assigned TranslateView values are added here
		/// and stay until RemoveTranslateView is called.
		/// </summary>
		private List<WpfControls.Layout.ITranslateView> translateViews = new List<WpfControls.Layout.ITranslateView>();
		private string themeColor;
		private ProgramDefinition programDefinition;

		private readonly IConfiguration configuration;
		private readonly IEventAggregator eventAggregator;

		public event CloseProgramHandler CloseProgramEvent;
		public event ShowLoadedHandler ShowLoadedEvent;
		public event SearchChangedHandler SearchChanged;

		public CommonListViewModel(IConfiguration configuration, IEventAggregator eventAggregator) {
			this.configuration = configuration;
			this.eventAggregator = eventAggregator;
			this.eventAggregator.Subscribe(this);
		}

		public IEventAggregator EventAggregator {
			get {
				return eventAggregator;
			}
		}
		public IConfiguration Configuration {
			get {
				return configuration;
			}
		}

		public virtual int WloperatorId {
			get {
				// The key is read on every access, and TryParse leaves 0 for missing or
				// non-numeric text, so "12" gives 12 and "abc" gives 0.
				int.TryParse(configuration["WLoperatorID"], out int wlOperatorId);
				return wlOperatorId;
			}
		}

		public virtual int CompanyId {
			get => companyId;
            set {
                if (companyId == value) return;
                companyId = value;
                NotifyOfPropertyChange(() => CompanyId);
            }
		}

		public int EmployeeId {
			get {
				return employeeId;
			}
			set {
				if (employeeId == value) return;
				employeeId = value;
				NotifyOfPropertyChange(() => EmployeeId);
			}
		}
		public virtual string SearchText {
			get {
				return searchText;
			}
			set {
				// Unlike most setters here, SearchText and ExpandGroups raise a notification even
				// when the value is unchanged.
				searchText = value;
				NotifyOfPropertyChange(() => SearchText);
			}
		}

		public virtual bool ShowRowCount {
			get {
				return showRowCount;
			}
			set {
				if (showRowCount == value) return;
				showRowCount = value;
				// SetRowCountText runs after the new flag is stored and before the notification,
				// so an override sees the new ShowRowCount value.
				SetRowCountText();
				NotifyOfPropertyChange(() => ShowRowCount);
			}
		}

		public virtual string RowCountText {
			get {
				return rowCountText;
			}
			set {
				if (rowCountText == value) return;
				rowCountText = value;
				NotifyOfPropertyChange(() => RowCountText);
			}
		}

		public virtual string ActiveCountText {
			get {
				return activeCountText;
			}
			set {
				if (activeCountText == value) return;
				activeCountText = value;
				NotifyOfPropertyChange(() => ActiveCountText);
			}
		}

		public virtual bool ShowGroupPanel {
			get {
				return showGroupPanel;
			}
			set {
				if (showGroupPanel == value) return;
				showGroupPanel = value;
				NotifyOfPropertyChange(() => ShowGroupPanel);
			}
		}

		public virtual bool ExpandGroups {
			get {
				return expandGroups;
			}
			set {
				expandGroups = value;
				NotifyOfPropertyChange(() => ExpandGroups);
			}
		}

		public virtual Theme TelerikTheme {
			get {
				return telerikTheme;
			}
			set {
				if (telerikTheme == value) return;
				telerikTheme = value;
				// ThemeColor is derived from the theme's name and updated before TelerikTheme's
				// own notification is raised.
				ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
				NotifyOfPropertyChange(() => TelerikTheme);
			}
		}

		public bool ShowBusyIndicator {
			get {
				return showBusyIndicator;
			}
			set {
				if (showBusyIndicator == value) return;
				showBusyIndicator = value;
				NotifyOfPropertyChange(() => ShowBusyIndicator);
			}
		}

		public int StartTime {
			get {
				return startTime;
			}
			set {
				if (startTime == value) return;
				startTime = value;
				NotifyOfPropertyChange(() => StartTime);
			}
		}

		public int EndTime {
			get {
				return endTime;
			}
			set {
				if (endTime == value) return;
				endTime = value;
				NotifyOfPropertyChange(() => EndTime);
			}
		}

		public bool IsFirstLoad {
			get {
				return firstLoad;
			}
			set {
				if (firstLoad == value) return;
				firstLoad = value;
				NotifyOfPropertyChange(() => IsFirstLoad);
			}
		}

		public string ThemeColor {
			get {
				return themeColor;
			}
			set {
				if (themeColor == value) return;
				themeColor = value;
				NotifyOfPropertyChange(() => ThemeColor);
			}
		}

		public ProgramDefinition ProgramDefinition { get => programDefinition; 
			set {
				if (programDefinition == value) return;
				programDefinition = value;
				NotifyOfPropertyChange(() => ProgramDefinition);
			}
		}

		public WpfControls.Layout.ISupportLayout LayoutView { get; set; }
		public WpfControls.Layout.ISupportExport ExportView { get; set; }
		public WpfControls.Layout.IExpandable ExpandView { get; set; }

		public WpfControls.Layout.ITranslateView TranslateView {
			get {
				return translateView;
			}
			set {
				translateView = value;
				// The previous TranslateView is not removed from TranslateViews, so replacing it
				// adds a view rather than swapping one.
				AddTranslateView(value);
			}
		}
		public List<WpfControls.Layout.ITranslateView> TranslateViews {
			get {
				return translateViews;
			}
		}

		public void AddTranslateView(WpfControls.Layout.ITranslateView translateView) {
			// Duplicates are ignored, so assigning the same view twice still translates it only
			// once.
			if (TranslateViews.Contains(translateView))
				return;
			TranslateViews.Add(translateView);
		}

		public void RemoveTranslateView(WpfControls.Layout.ITranslateView translateView) {
			TranslateViews.Remove(translateView);
		}

		public Stream GetLayout() {
			if (LayoutView != null) {
				return LayoutView.GetLayout();
			}
			return null;
		}

		public void SetLayout(Stream layoutStream) {
			if (LayoutView != null) {
				LayoutView.SetLayout(layoutStream);
			}
		}
		public virtual void ViewLoaded() {
			Translate();
		}
		/// <summary>
		/// Calls TranslateNow on every registered view, in the order the views were added.
		/// </summary>
		public virtual void Translate() {
			if (TranslateViews != null) {
				foreach (var t in TranslateViews) {
					t.TranslateNow();
				}
			}
		}

		public virtual void SetRowCountText() {
		}

		public virtual bool HasChanges() {
			return false;
		}

		/// <summary>
		/// The base load only reapplies filtering through FilterData, so an override that skips the
		/// base call also skips FilterData.
		/// </summary>
		public virtual async Task LoadData() {
			FilterData();
		}

		public virtual async Task<bool> SaveData() {
			return false;
		}

		public virtual void FilterData() {
		}

		public virtual Dictionary<string, List<string>> Filters {
			get {
				return filters;
			}
			set {
				if (filters == value) return;
                filters = value;
                NotifyOfPropertyChange(() => Filters);
            }
		}

        public virtual async void Handle(RefreshEvent message) {
			// The refresh reason, company and date range are passed on, but the base HandleRefresh
			// ignores them and simply reloads.
			await HandleRefresh(message.Reason, message.CompanyId, message.FromDate, message.ToDate);
		}

		public virtual void Handle(TableSearchEvent message) {
			HandleSearch(message.SearchText);
		}

		public virtual void Handle(ThemeChangedEvent message) {
			HandleThemeChanged(message.TelerikThemeName);
		}

		public virtual void Handle(ShowGroupPanelEvent message) {
			HandleShowGroupPanel();
		}

		public virtual void Handle(ShowRowCountEvent message) {
			HandleShowRowCount();
		}
		public virtual void Handle(ExportDataEvent message) {
			HandleExportData(message.ExportFormat, message.Grouping);
		}

		public virtual void Handle(ExpandToggleEvent message) {
			HandleExpand(message.Expand);
		}

		public virtual void Handle(LanguageChanged message) {
			HandleLanguageChanged(message.Language);
		}

		public virtual void Handle(NewEvent message) {
			HandleNewEvent();
		}

		public virtual async void Handle(SaveEvent message) {
			// Saves only when the event names exactly this runtime type, so events for other view
			// models, or events with no type, are ignored. The program closes only after a
			// successful save that asked for closing.
			if (message.ViewModelType == null || message.ViewModelType != GetType()) return;
			var saved = await SaveData();
			if (saved && message.CloseOnSucces) {
				CloseProgram();
			}
		}

		public virtual void Handle(FilteringEvent message) {
			HandleFiltering(message.ColumnName, message.Values);
		}

		public virtual async void Handle(CompanyChangedEvent message) {
			await HandleChangeCompany(message.CompanyId);
		}

		public virtual void DisposeView() {

		}

        public virtual async void Handle(LoadCompletedEvent message) {
			await HandleLoadCompleted(message.ProgramId, message.CurrentCompanyId);
        }

        public virtual void Handle(OnRibbonComboValueChangedEvent message) {
        }

        public virtual void Handle(ShowDetailsEvent message) {
        }

        public virtual void Handle(OnCustomSearchEvent message) {
        }

        public virtual void Handle(SortingChangedEvent message) {
        }

        public virtual void CloseProgram() {
			if (CloseProgramEvent == null) return;
			CloseProgramEvent();
		}

		public virtual void ShowLoadedTime() {
			// Passes the recorded start and end times and the first-load flag to the host, and
			// does nothing when there is no subscriber.
			if (ShowLoadedEvent == null) return;
			ShowLoadedEvent(StartTime, EndTime, IsFirstLoad);
		}

		public virtual void SetProgramDefinition(ProgramDefinition programDefinition) {
			// ProgramDefinition is stored before InitialSetup runs, so an override can read it.
			ProgramDefinition = programDefinition;
			InitialSetup();
		}

		public virtual void InitialSetup() {
		}

		protected bool SetProperty<T>(ref T property, T value) {
			// Returns false without assigning when the stored value is non-null and equal. A null
			// stored value is always replaced, even by null. No change notification is raised
			// here, so callers must raise one when this returns true.
			if (property != null && property.Equals(value)) return false;
			property = value;
			return true;
		}

        /// <summary>
        /// Sets the company and then reloads; the reload happens even when the company id is
        /// unchanged.
        /// </summary>
        public virtual async Task HandleChangeCompany(int companyId) {
			CompanyId = companyId;
			await LoadData();
		}

		public virtual void HandleSearch(string text) {
			SearchText = text;
			// SearchChanged subscribers receive the raw text after SearchText has already been
			// updated.
			SearchChanged?.Invoke(text);
		}


		/// <summary>
		/// Virtual so a derived class can use the reason and date range; the base version only
		/// reloads.
		/// </summary>
		public virtual async Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null) {
			await LoadData();
		}

		public virtual void HandleNewEvent() {
		}

		public virtual void HandleLanguageChanged(string language) {
			Translate();
		}

		public virtual void HandleFiltering(string columnName, List<string> values) {
			// An empty value list clears an existing column filter, and in every other case the
			// list replaces or adds the entry. With "Status" already filtered, ("Status", [])
			// removes it, while ("Name", []) stores an empty entry.
			if (Filters.ContainsKey(columnName) && !values.Any()) {
				filters.Remove(columnName);
			} else {
				Filters[columnName] = values;
			}
		}

		/// <summary>
		/// The requested state is stored in ExpandGroups; the view is expanded according to it.
		/// </summary>
		public void HandleExpand(bool toggle) {
			ExpandGroups = toggle;
			// Without an ExpandView only the flag is stored.
			ExpandView?.SetExpanded(ExpandGroups);
		}

		public virtual void HandleThemeChanged(string themeName) {
			// The theme name only gates the update. The theme actually applied is read from
			// StyleManager.ApplicationTheme and assigned only when it differs from the current
			// one.
			if (!string.IsNullOrWhiteSpace(themeName)) {
				var theme = StyleManager.ApplicationTheme;
				if (theme != null && theme != TelerikTheme) {
					TelerikTheme = theme;
				}
			}
		}

		public virtual void HandleShowGroupPanel() {
			// Each ShowGroupPanelEvent flips the panel regardless of the event's contents, and
			// HandleShowRowCount works the same way.
			ShowGroupPanel = !ShowGroupPanel;
		}

		public virtual void HandleShowRowCount() {
			ShowRowCount = !ShowRowCount;
		}

		public void HandleExportData(ExportDataFormat format, bool grouping) {
			// Nothing is exported when no ExportView is attached.
			ExportView?.ExportData(format, grouping);
		}

		public async Task HandleLoadCompleted(int programId, int companyId) {
			// With no ProgramDefinition any program id is accepted; otherwise only a matching id
			// is, so definition id 7 ignores an event for program 5.
			if (ProgramDefinition != null && programId != ProgramDefinition.ProgramId) {
				return;
			}
			CompanyId = companyId;
			await LoadData();
		}
	}
}
