/*
 * Shows a dialog listing the change history of one SIP extension, split into a paged,
 * server-filtered "new" history and a one-time loaded, locally filtered "old" history. Show stores
 * the extension and theme, loads the column names for the new-history filter, seeds a placeholder
 * page entry and then opens the window modally through Caliburn's window manager. GetHistoryNew
 * queries the service for the current page and filter and rebuilds the page selector.
 * GetHistoryOld loads the old history once and caches it, so FilterOldHistory can narrow it
 * without another service call. In both histories the "IPNumber" column is shown under the label
 * "MAC adresse".
 */
using AutoMapper;
using Caliburn.Micro;
using SIPExtensionSystem.Interfaces.Services;
using SIPExtensionSystem.Presentation;
using SIPExtensionSystem.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using WPFDialogs.DialogResults;
using WpfControls;
using Action = System.Action;

namespace SIPExtensionSystem.ViewModels.Dialogs
{
    /// <summary>
    /// View model bound to the history dialog; each bindable property raises a change notification
    /// only when its value actually changes.
    /// </summary>
    public class SIPExtensionViewHistoryListViewModel : Screen
    {
        #region fields
        private readonly IWindowManager windowManager;
        private readonly ISIPExtensionSystemService service;
        /// <summary>
        /// Set by Show; GetHistoryNew and GetHistoryOld read its Company and Id, so Show must run
        /// before either of them.
        /// </summary>
        private SIPExtension sipExtension;

        private bool filterEnabledNew;
        private bool filterEnabledOld;
        private string filterNew;
        private string filterOld;
        private int currentPage;
        private int totalPages;
        private List<KeyValuePair<int, string>> pageEntries;
        private List<string> filterEntriesNew;
        private List<string> filterEntriesOld;

        public string Title { get; set; }
        public bool SelectionChangedEventEnabled = false;
        /// <summary>
        /// Guard that makes GetHistoryOld load at most once per view model instance.
        /// </summary>
        public bool oldHistoryPopulated = false;
        private Theme telerikTheme = null;
        /// <summary>
        /// Starts from the label color for an empty theme name until TelerikTheme is assigned.
        /// </summary>
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private bool showBusyIndicator = false;
        private ObservableCollection<SIPExtensionHistory> historyNew = new ObservableCollection<SIPExtensionHistory>();
        /// <summary>
        /// Unfiltered cache of the old history, the source that FilterOldHistory narrows into
        /// HistoryOld.
        /// </summary>
        private List<SIPExtensionHistory> allHistoryOld = new List<SIPExtensionHistory>();
        private ObservableCollection<SIPExtensionHistory> historyOld = new ObservableCollection<SIPExtensionHistory>();
        #endregion
        #region properties
        public virtual Theme TelerikTheme
        {
            get => telerikTheme;
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;

                // A null theme keeps the previously derived ThemeColor instead of resetting it.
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
        public WpfControls.Layout.ITranslateView TranslateView { get; set; }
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

        public bool FilterEnabledNew
        {
            get => filterEnabledNew;
            set
            {
                if (filterEnabledNew == value) return;
                filterEnabledNew = value;
                NotifyOfPropertyChange(() => FilterEnabledNew);
            }
        }
        public bool FilterEnabledOld
        {
            get => filterEnabledOld;
            set
            {
                if (filterEnabledOld == value) return;
                filterEnabledOld = value;
                NotifyOfPropertyChange(() => FilterEnabledOld);
            }
        }
        public string FilterNew
        {
            get => filterNew;
            set
            {
                if (filterNew == value) return;
                filterNew = value;
                NotifyOfPropertyChange(() => FilterNew);
            }
        }
        public string FilterOld
        {
            get => filterOld;
            set
            {
                if (filterOld == value) return;
                filterOld = value;
                NotifyOfPropertyChange(() => FilterOld);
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
        public List<KeyValuePair<int, string>> PageEntries
        {
            get => pageEntries;
            set
            {
                if (pageEntries == value) return;
                pageEntries = value; NotifyOfPropertyChange(() => PageEntries);
            }
        }
        public List<string> FilterEntriesNew
        {
            get => filterEntriesNew;
            set
            {
                if (filterEntriesNew == value) return;
                filterEntriesNew = value; NotifyOfPropertyChange(() => FilterEntriesNew);
            }
        }
        public List<string> FilterEntriesOld
        {
            get => filterEntriesOld;
            set
            {
                if (filterEntriesOld == value) return;
                filterEntriesOld = value; NotifyOfPropertyChange(() => FilterEntriesOld);
            }
        }
        public ObservableCollection<SIPExtensionHistory> HistoryNew
        {
            get => historyNew;
            set
            {
                if (historyNew == value) return;
                historyNew = value;
                NotifyOfPropertyChange(() => HistoryNew);
            }
        }
        public ObservableCollection<SIPExtensionHistory> HistoryOld
        {
            get => historyOld;
            set
            {
                if (historyOld == value) return;
                historyOld = value;
                NotifyOfPropertyChange(() => HistoryOld);
            }
        }
        #endregion
        /// <summary>
        /// Both dependencies come from the caller; the service supplies all history data and the
        /// window manager hosts the dialog.
        /// </summary>
        public SIPExtensionViewHistoryListViewModel(ISIPExtensionSystemService service, IWindowManager windowManager)
        {
            this.service = service;
            this.windowManager = windowManager;
        }


        #region public methods
        /// <summary>
        /// Loads one page of the new history for sipExtension at CurrentPage, passing the selected
        /// column as a filter when filtering is enabled, and updates TotalPages, PageEntries and
        /// HistoryNew.
        /// </summary>
        public async Task GetHistoryNew()
        {
            List<SIPExtensionHistory> result;
            
            if(filterEnabledNew)
            {
                // With filtering enabled but no column chosen, nothing is loaded and the current
                // list and busy state stay as they are.
                if (filterNew == null) return;

                // The displayed label "MAC adresse" is mapped back to the column name "IPNumber"
                // before querying, the reverse of the renaming applied to the results below.
                ShowBusyIndicator = true;
                (result, TotalPages) = await this.service.GetSIPExtensionHistory(sipExtension.Company, sipExtension.Id, currentPage, filterNew == Translation.GetTranslation("MAC adresse") ? "IPNumber" : filterNew);
            }
            else
            {
                ShowBusyIndicator = true;
                (result, TotalPages) = await this.service.GetSIPExtensionHistory(sipExtension.Company, sipExtension.Id, currentPage, null);
            }

            // Renames the IPNumber column in each returned row so the grid and the filter list use
            // the same "MAC adresse" label.
            foreach (var history in result)
            {
                if (history.ColumnName == "IPNumber") history.ColumnName = "MAC adresse";
            }

            List<KeyValuePair<int, string>> pageEntryList = new List<KeyValuePair<int, string>>();
            // Builds one selector entry per page, keyed by page number; for TotalPages = 3 this
            // gives "1 / 3", "2 / 3" and "3 / 3".
            for (int i = 1; i <= TotalPages; i++)
            {
                pageEntryList.Add(new KeyValuePair<int, string>(i, i.ToString() + " / " + TotalPages.ToString()));
            }

            // When the service reports 0 pages the loop adds nothing, so a single "1 / 0" entry
            // keeps the selector non-empty.
            if (pageEntryList.Count == 0)
            {
                pageEntryList.Add(new KeyValuePair<int, string>(1, "1 / 0"));
            }

            PageEntries = pageEntryList;
            HistoryNew = new ObservableCollection<SIPExtensionHistory>(result);

            ShowBusyIndicator = false;
        }
        /// <summary>
        /// Loads the complete old history for the extension in one call, caches it and derives the
        /// filter choices from it.
        /// </summary>
        public async Task GetHistoryOld()
        {
            //dont call this method if we already called it once
            if (oldHistoryPopulated) return;

            ShowBusyIndicator = true;
            var result = await this.service.GetSIPExtensionOldHistory(sipExtension.Id);
            foreach (var history in result)
            {
                if (history.ColumnName == "IPNumber") history.ColumnName = "MAC adresse";
            }
            // Distinct column names are taken after the renaming, so the filter offers "MAC
            // adresse" rather than "IPNumber".
            FilterEntriesOld = result.Select(x => { return x.ColumnName; }).Distinct().ToList();
            allHistoryOld = result;
            HistoryOld = new ObservableCollection<SIPExtensionHistory>(result);
            // These assignments go to the backing fields, so no change notification is raised for
            // FilterOld or FilterEnabledOld here.
            filterOld = null;
            filterEnabledOld = true;
            oldHistoryPopulated = true;

            ShowBusyIndicator = false;
        }
        /// <summary>
        /// Filters the cached old history in memory: a null, empty or whitespace filter shows every
        /// row, otherwise only rows whose ColumnName equals the filter exactly.
        /// </summary>
        public void FilterOldHistory()
        {
            if (string.IsNullOrWhiteSpace(filterOld))
            {
                HistoryOld = new ObservableCollection<SIPExtensionHistory>(allHistoryOld);
            }
            else
            {
                HistoryOld = new ObservableCollection<SIPExtensionHistory>(allHistoryOld.Where(x => x.ColumnName == filterOld).ToList());
            }
        }
        public void TranslateNow()
        {
            // Does nothing when no TranslateView has been assigned.
            TranslateView?.TranslateNow();
        }
        /// <summary>
        /// Prepares the dialog state for the given extension and theme, then shows it modally; the
        /// caller receives a Cancel result whatever happens in the window.
        /// </summary>
        public async Task<DialogResult> Show(SIPExtension sipExtension, Theme telerikTheme, string title = null)
        {
            // Caliburn copies each property of this settings object onto the created window before
            // showing it.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;

            // The title is the translated "SIPExtension" label followed by the extension number,
            // for example "<label> : 1234"; the title parameter is not used for it.
            settings.Title = Translations.Translation.GetTranslation("SIPExtension") + " : " + sipExtension.Extension;

            TelerikTheme = telerikTheme;
            this.sipExtension = sipExtension;

            // The column names for the new-history filter are loaded before the window opens, so
            // the filter list is filled when the view first binds.
            this.FilterEntriesNew = await this.service.GetSIPExtensionHistoryColumnNames(sipExtension.Company, sipExtension.Id);
            this.PageEntries = new List<KeyValuePair<int, string>>();
            // Placeholder page entry and page 1 are set before any history is loaded, so the page
            // selector has a valid item.
            this.PageEntries.Add(new KeyValuePair<int, string>(1, "1 / " + "0")); CurrentPage = 1;

            var IPNumberEntry = FilterEntriesNew.FirstOrDefault(x => x == "IPNumber");
            if (IPNumberEntry != null) IPNumberEntry = "MAC adresse";

            // Starting with filtering enabled and no column chosen means GetHistoryNew returns
            // without loading until a column is selected.
            filterNew = null;
            filterEnabledNew = true;

            // Blocks until the window closes; the result of ShowDialog is not used.
            windowManager.ShowDialog(this, null, settings);
            return new DialogResult(System.Windows.Forms.DialogResult.Cancel);
        }
        #endregion
    }
}
