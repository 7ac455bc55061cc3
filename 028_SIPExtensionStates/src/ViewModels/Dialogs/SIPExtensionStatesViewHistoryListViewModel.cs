/*
 * Backs a dialog that shows the paged change history of one SIPExtensionState, filtered by column
 * name. Show must run first: it stores the state, loads the filter column names, seeds the page
 * list, sets page 1 and enables the filter, then opens the window through the window manager.
 * GetHistory later reads the stored state, current page and filter, and replaces both the page
 * list and the History collection. Properties raise change notification only when the value
 * actually changes.
 */
using Caliburn.Micro;
using SIPExtensionStates.Interfaces.Services;
using SIPExtensionStates.Presentation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Translations;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;

namespace SIPExtensionStates.ViewModels.Dialogs
{
    public class SIPExtensionStatesViewHistoryListViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private readonly ISIPExtensionStatesService service;

        private SIPExtensionState sipExtensionState;
        private bool filterEnabled;
        private string filter;
        private int currentPage;
        private int totalPages;
        /// <summary>
        /// Pairs of page number and a label such as "2 / 5", used as page choices.
        /// </summary>
        private List<System.Collections.Generic.KeyValuePair<int, string>> pageEntries;
        private List<string> filterEntries;

        public string Title { get; set; }
        public bool SelectionChangedEventEnabled = false;
        private Telerik.Windows.Controls.Theme telerikTheme = null;
        /// <summary>
        /// Starts from the label color for an empty theme name, until a theme is assigned.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private bool showBusyIndicator = false;
        /// <summary>
        /// Starts empty, so bindings have a collection before the first load.
        /// </summary>
        private ObservableCollection<SIPExtensionStateHistory> history = new ObservableCollection<SIPExtensionStateHistory>();

        public SIPExtensionStatesViewHistoryListViewModel(ISIPExtensionStatesService service, IWindowManager windowManager)
        {
            this.service = service;
            this.windowManager = windowManager;
        }

        /// <summary>
        /// A non-null theme also resets ThemeColor from the theme's name. Setting null keeps the
        /// previous color.
        /// </summary>
        public virtual Telerik.Windows.Controls.Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public string ThemeColor
        {
            get => themeColor;
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }

        /// <summary>
        /// Assigned from outside; TranslateNow does nothing while it is null.
        /// </summary>
        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get => showBusyIndicator;
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public bool FilterEnabled
        {
            get => filterEnabled;
            set
            {
                if (filterEnabled == value) return;
                filterEnabled = value;
                NotifyOfPropertyChange(() => FilterEnabled);
            }
        }
        public string Filter
        {
            get => filter;
            set
            {
                if (filter == value) return;
                filter = value;
                NotifyOfPropertyChange(() => Filter);
            }
        }
        public int CurrentPage
        {
            get => currentPage;
            set
            {
                if (currentPage == value) return;
                currentPage = value;
                NotifyOfPropertyChange(() => CurrentPage);
            }
        }
        public int TotalPages
        {
            get => totalPages;
            set
            {
                if (totalPages == value) return;
                totalPages = value;
                NotifyOfPropertyChange(() => TotalPages);
            }
        }
        public List<System.Collections.Generic.KeyValuePair<int, string>> PageEntries
        {
            get => pageEntries;
            set
            {
                if (pageEntries == value) return;
                pageEntries = value;
                NotifyOfPropertyChange(() => PageEntries);
            }
        }
        public List<string> FilterEntries
        {
            get => filterEntries;
            set
            {
                if (filterEntries == value) return;
                filterEntries = value;
                NotifyOfPropertyChange(() => FilterEntries);
            }
        }

        public ObservableCollection<SIPExtensionStateHistory> History
        {
            get => history;
            set
            {
                if (history == value) return;
                history = value;
                NotifyOfPropertyChange(() => History);
            }
        }

        /// <summary>
        /// Reads the fields filterEnabled, filter and currentPage directly; they always hold the
        /// same values as their properties. It depends on sipExtensionState having been set by
        /// Show.
        /// </summary>
        public async Task GetHistory()
        {
            List<SIPExtensionStateHistory> result;

            // Show turns filtering on, so no history loads until a filter column is chosen.
            if (filterEnabled)
            {
                // Returns before the busy indicator is switched on, so this early exit never
                // leaves it showing.
                if(filter == null) { return; }
                ShowBusyIndicator = true;
                (result, TotalPages) = await service.GetSIPExtensionStateHistory(sipExtensionState.WLOperatorId, sipExtensionState.Id, currentPage, filter);
            }
            else
            {
                ShowBusyIndicator = true;
                (result, TotalPages) = await service.GetSIPExtensionStateHistory(sipExtensionState.WLOperatorId, sipExtensionState.Id, currentPage);
            }

            List<System.Collections.Generic.KeyValuePair<int, string>> pageEntries = new List<System.Collections.Generic.KeyValuePair<int, string>>();

            // Builds one entry per page. For example, TotalPages 3 gives (1,"1 / 3"), (2,"2 / 3"),
            // (3,"3 / 3").
            for (int i = 1; i <= TotalPages; i++)
            {
                pageEntries.Add(new System.Collections.Generic.KeyValuePair<int, string>(i, i.ToString() + " / " + TotalPages.ToString()));
            }
            // With zero pages the list would be empty; this adds the same "1 / 0" placeholder that
            // Show seeds.
            if (pageEntries.Count == 0)
            {
                pageEntries.Add(new System.Collections.Generic.KeyValuePair<int, string>(1, "1 / 0"));
            }

            PageEntries = pageEntries;
            // A new collection replaces the old one instead of clearing it, so the History setter
            // sees a new reference and notifies the view.
            History = new ObservableCollection<SIPExtensionStateHistory>(result);

            ShowBusyIndicator = false;
        }

        public void TranslateNow()
        {
            TranslateView?.TranslateNow();
        }

        /// <summary>
        /// Prepares all the state GetHistory needs before the window opens. The settings object is
        /// the window-property bag passed to the window manager.
        /// </summary>
        public async Task<WPFDialogs.DialogResults.DialogResult> Show(SIPExtensionState sipExtensionState, Theme telerikTheme, string title = null)
        {
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            // The title combines the translated label with the state's Description, for example
            // "<label> : Main line".
            settings.Title = Translation.GetTranslation("SIPExtensionState") + " : " + sipExtensionState.Description;

            TelerikTheme = telerikTheme;
            this.sipExtensionState = sipExtensionState;

            FilterEntries = await service.GetSIPExtensionStateHistoryColumnNames(sipExtensionState.WLOperatorId, sipExtensionState.Id);

            PageEntries = new List<System.Collections.Generic.KeyValuePair<int, string>>();
            // Adds the placeholder after the setter has already notified the view.
            PageEntries.Add(new System.Collections.Generic.KeyValuePair<int, string>(1, "1 / 0"));
            CurrentPage = 1;
            // Assigns the fields rather than the properties, so no change notification is raised
            // for Filter or FilterEnabled.
            filter = null;
            filterEnabled = true;

            windowManager.ShowDialog(this, null, settings);

            // Always returns Cancel, whatever happens in the dialog.
            return new WPFDialogs.DialogResults.DialogResult(System.Windows.Forms.DialogResult.Cancel);
        }
    }
}
