/*
 * A Caliburn.Micro screen base class for detail views. It subscribes itself to the event
 * aggregator when constructed and turns refresh, theme, language, save, company and load-completed
 * messages into calls to overridable hooks such as LoadData, SaveData and Translate.
 * Change-notifying properties hold the company, employee, timing and theme state that the view
 * binds to. Closing, renaming and load-time display are passed to the host through C# events,
 * which are raised only when subscribed. Layout and translation are forwarded to optional view
 * interfaces that are assigned from outside.
 */
using Microsoft.Extensions.Configuration;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System;
using Caliburn.Micro;
using WpfControls.Interfaces;
using Events;
using Telerik.Windows.Controls;
using Events.Delegates;
using static Events.Delegates.ProgramDelegates;
using static Events.Delegates.RefreshProgramDelegates;
using Events.Enums;
using WpfControls.Layout;

namespace WpfControls {
	public class CommonDetailsViewModel : Screen, IBaseDetailViewModel,
		IHandle<RefreshEvent>,
		IHandle<ThemeChangedEvent>,
		IHandle<LanguageChanged>,
		IHandle<SaveEvent>,
		IHandle<LoadCompletedEvent>,
		IHandle<OnRibbonComboValueChangedEvent>,
		IHandle<CompanyChangedEvent> {

		private int companyId = 0;
		private int employeeId = 0;
		private bool showBusyIndicator;
		private int startTime;
		private int endTime;
		private Theme telerikTheme = null;
		private string themeColor;
		private bool firstLoad = true;
		private int employeeCompany;
		private ProgramDefinition programDefinition;

		private readonly IConfiguration configuration;
		private readonly IEventAggregator eventAggregator;

		public event RefreshProgramByViewModelHandler RefreshProgramByViewModelEvent;

		public event CloseProgramHandler CloseProgramEvent;
		public event ChangeProgramTextHandler ChangeProgramTextEvent;
		public event ShowLoadedHandler ShowLoadedEvent;

		public CommonDetailsViewModel(IConfiguration configuration, IEventAggregator eventAggregator) {
			this.configuration = configuration;
			this.eventAggregator = eventAggregator;
			// Subscribing here means the instance receives every IHandle message type it declares
			// from the moment it is constructed.
			this.eventAggregator.Subscribe(this);
		}

		public IEventAggregator EventAggregator {
			get {
				return eventAggregator;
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
                // Setters return early on an unchanged value, so bound views get no redundant
                // change notifications.
                if (companyId== value) return;
                companyId = value;
                NotifyOfPropertyChange(() => CompanyId);
            }
		}

		public virtual int EmployeeId {
			get {
				return employeeId;
			}
			set {
				if (employeeId == value) return;
				employeeId = value;
				NotifyOfPropertyChange(() => EmployeeId);
			}
		}
		public virtual bool ShowBusyIndicator {
			get {
				return showBusyIndicator;
			}
			set {
				if (showBusyIndicator == value) return;
				showBusyIndicator = value;
				NotifyOfPropertyChange(() => ShowBusyIndicator);
			}
		}

		public virtual int StartTime {
			get {
				return startTime;
			}
			set {
				if (startTime == value) return;
				startTime = value;
				NotifyOfPropertyChange(() => StartTime);
			}
		}

		public virtual int EndTime {
			get {
				return endTime;
			}
			set {
				if (endTime == value) return;
				endTime = value;
				NotifyOfPropertyChange(() => EndTime);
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

		public virtual int EmployeeCompany {
			get {
				return employeeCompany;
			}
			set {
				if (employeeCompany == value) return;
				employeeCompany = value;
				NotifyOfPropertyChange(() => EmployeeCompany);
			}
		}

		public virtual bool HasChanges {
			get {
				return false;
			}
		}

		public ProgramDefinition ProgramDefinition { get => programDefinition; 
			set {
				if (programDefinition == value) return;
				programDefinition = value;
				NotifyOfPropertyChange(() => ProgramDefinition);
			}
		}

		public ISupportLayout LayoutView { get; set; }
		public ISupportExport ExportView { get; set; }
		public IExpandable ExpandView { get; set; }
		public ITranslateView TranslateView { get; set; }

		/// <summary>
		/// Returns null when no layout view is attached, and SetLayout below does nothing in that
		/// case.
		/// </summary>
		public virtual Stream GetLayout() {
			if (LayoutView != null) {
				return LayoutView.GetLayout();
			}
			return null;
		}

		public virtual void SetLayout(Stream layoutStream) {
			if (LayoutView != null) {
				LayoutView.SetLayout(layoutStream);
			}
		}

		/// <summary>
		/// Only the single TranslateView is translated, and nothing happens until one is assigned.
		/// </summary>
		public virtual void Translate() {
			if (TranslateView == null) return;
			TranslateView.TranslateNow();
		}

		public virtual async Task LoadData() {
		}

		public virtual async Task<bool> SaveData() {
			return false;
		}

		/// <summary>
		/// Calls the save handler directly rather than publishing it. The event is tagged with this
		/// instance's runtime type so the type filter in Handle(SaveEvent) accepts it, and
		/// CloseOnSucces false keeps the program open after a successful save.
		/// </summary>
		public virtual void SaveChanges() {
			Handle(new SaveEvent() { CloseOnSucces = false, ViewModelType = GetType() });
		}

		public virtual void DisposeView() {
		}

		/// <summary>
		/// Because this is async void, the aggregator does not wait for the reload to finish.
		/// </summary>
		public virtual async void Handle(RefreshEvent message) {
			await LoadData();
		}

		public virtual void Handle(ThemeChangedEvent message) {
			// The event's theme name only gates the update. The theme actually applied is read
			// from StyleManager.ApplicationTheme and assigned only when it differs from the
			// current one.
			if (!string.IsNullOrWhiteSpace(message.TelerikThemeName)) {
				var theme = StyleManager.ApplicationTheme;
				if (theme != null && theme != TelerikTheme) {
					TelerikTheme = theme;
				}
			}
		}

		public virtual void Handle(LanguageChanged message) {
			Translate();
		}
		public virtual async void Handle(SaveEvent message) {
			// Saves only when the event names exactly this runtime type, so an event aimed at
			// another view model, or one with no type, is ignored.
			if (message.ViewModelType == null || message.ViewModelType != GetType()) return;
			var saved = await SaveData();
			// The program is closed only when SaveData reports success and the event asked for
			// closing.
			if (saved && message.CloseOnSucces) {
				CloseProgram();
			}
		}

        public virtual async void Handle(CompanyChangedEvent message) {
            // Only the company is stored here, and no reload is triggered.
            CompanyId = message.CompanyId;
        }

        public virtual async void Handle(LoadCompletedEvent message) {
			Translate();
		}

		public virtual void Handle(OnRibbonComboValueChangedEvent message) {
		}

		/// <summary>
		/// Passes the recorded start and end times and the first-load flag to the host, and does
		/// nothing when there is no subscriber.
		/// </summary>
		public virtual void ShowLoadedTime() {
			if (ShowLoadedEvent == null) return;
			ShowLoadedEvent(StartTime, EndTime, IsFirstLoad);
		}
		public virtual async Task PublishEvent(object wpfEvent) {
			await EventAggregator.PublishOnUIThreadAsync(wpfEvent);
		}

		public virtual void RefreshByViewModel(string viewModel) {
			RefreshProgramByViewModelEvent?.Invoke(viewModel, RefreshReason.ViewModel);
		}

		public virtual void CloseProgram() {
			if (CloseProgramEvent == null) return;
			CloseProgramEvent();
		}

		public virtual void ChangeProgramText(string text) {
			if (ChangeProgramTextEvent == null) return;
			ChangeProgramTextEvent(text);
		}

		/// <summary>
		/// ProgramDefinition is stored before InitialSetup runs, so an override of InitialSetup can
		/// read it.
		/// </summary>
		public virtual void SetProgramDefinition(ProgramDefinition programDefinition) {
			ProgramDefinition = programDefinition;
			InitialSetup();
		}

		public virtual void InitialSetup() {
		}

		/// <summary>
		/// With no ProgramDefinition any program id is accepted; otherwise only a matching id is,
		/// so definition id 7 ignores an event for program 5.
		/// </summary>
		public virtual async Task HandleLoadCompleted(int programId, int companyId) {
			if (ProgramDefinition != null && programId != ProgramDefinition.ProgramId) {
				return;
			}
			CompanyId = companyId;
			// LoadData runs even when companyId equals the current value, because only the change
			// notification is skipped.
			await LoadData();
		}
	}
}
