/*
 * Drives a dialog that shows the change history of one Field. Show stores the theme and field,
 * awaits GetHistory to load the entries through IFieldService, and then opens the window through
 * Caliburn's window manager. GetHistory keeps the full list in allHistory, along with a distinct
 * list of changed property names for the filter. FilterHistory rebuilds the bound History
 * collection from allHistory for the chosen property. Show must set Field before GetHistory runs,
 * because the load reads its WLOperatorId and Id.
 */
using Caliburn.Micro;
using Leads.Interfaces.Services;
using Leads.Presentation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;
using Telerik.Windows.Controls;
using EmployeeService.Contracts;
using LeadSystem.Contracts;

namespace Leads.ViewModels.Dialogs
{
    public class FieldHistoryViewModel : Screen
    {
        #region Telerik
        private Theme telerikTheme = null;
        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value)
                    return;
                telerikTheme = value;
                // Only a non-null theme updates ThemeColor, so clearing the theme keeps the last
                // computed color.
                if (value != null)
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        private string themeColor = WpfHelperMethods.GetLabelColor("");
        public string ThemeColor
        {
            get { return themeColor; }
            set
            {
                if (themeColor == value)
                    return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }
        #endregion
        #region Translation
        /// <summary>
        /// TranslateNow forwards to this view when it has been set; when none is set, translation
        /// is skipped.
        /// </summary>
        public WpfControls.Layout.ITranslateView TranslateView { get; set; }

        public string Title { get; set; }
        #endregion

        #region Members
        private readonly IWindowManager windowManager;
        private readonly IFieldService service;
        private readonly IDialogHandler dialogHandler;

        /// <summary>
        /// Show sets this before the history is loaded, and GetHistory reads it without a null
        /// check.
        /// </summary>
        private Field Field;
        #endregion

        #region Binding Values
        private bool showBusyIndicator = false;
        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value)
                    return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        private bool filterEnabled;
        public bool FilterEnabled
        {
            get { return filterEnabled; }
            set
            {
                if (filterEnabled == value)
                    return;
                filterEnabled = value;
                NotifyOfPropertyChange(() => FilterEnabled);
            }
        }

        private string filter;
        public string Filter
        {
            get { return filter; }
            set
            {
                if (filter == value)
                    return;
                filter = value;
                NotifyOfPropertyChange(() => Filter);
            }
        }

        private List<string> filterEntries;
        public List<string> FilterEntries
        {
            get { return filterEntries; }
            set
            {
                if (filterEntries == value)
                    return;
                filterEntries = value;
                NotifyOfPropertyChange(() => FilterEntries);
            }
        }

        /// <summary>
        /// Holds the unfiltered copy of the last successful load. FilterHistory builds History from
        /// it on both of its paths, so filtering needs no further service call. It starts empty, so
        /// filtering before a load shows nothing.
        /// </summary>
        List<FieldHistory> allHistory = new List<FieldHistory>();
        private ObservableCollection<FieldHistory> history = new ObservableCollection<FieldHistory>();
        public ObservableCollection<FieldHistory> History
        {
            get { return history; }
            set
            {
                if (history == value)
                    return;
                history = value;
                NotifyOfPropertyChange(() => History);
            }
        }
        #endregion

        #region Constructors
        public FieldHistoryViewModel(IWindowManager windowManager, IFieldService service, IDialogHandler dialogHandler)
        {
            this.windowManager = windowManager;
            this.service = service;
            this.dialogHandler = dialogHandler;
        }
        #endregion

        #region Methods
        public async Task GetHistory()
        {
            try
            {
                // The finally block clears the busy indicator whether the call succeeds, returns
                // early on error, or throws.
                ShowBusyIndicator = true;
                var response = await service.GetFieldHistories(Field.WLOperatorId, Field.Id);
                if (!response.Success)
                {
                    // On failure the errors are shown, and the previous History, FilterEntries and
                    // allHistory stay as they were.
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load History"), response.Errors);
                    return;
                }
                // Example: entries with Property "Name", "Status", "Name" give the filter entries
                // "Name" and "Status".
                FilterEntries = response.Data.Select(x => x.Property).Distinct().ToList();
                allHistory = response.Data;
                History = new ObservableCollection<FieldHistory>(response.Data);
                // The filter is reset so that a new load starts unfiltered, matching History,
                // which holds every entry.
                filter = null;
                filterEnabled = true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public void FilterHistory()
        {
            // Null, empty or whitespace filter text shows the whole history.
            if (string.IsNullOrWhiteSpace(filter))
            {
                History = new ObservableCollection<FieldHistory>(allHistory);
                return;
            }

            // Matching uses exact, case-sensitive string equality on Property. For example, the
            // filter "Status" keeps only entries whose Property is exactly "Status".
            History = new ObservableCollection<FieldHistory>(allHistory.Where(x => x.Property == filter).ToList());
        }
        public void TranslateNow()
        {
            if (TranslateView == null)
                return;

            TranslateView.TranslateNow();
        }
        public async Task<WPFDialogs.DialogResults.DialogResult> Show(Field Field, Theme telerikTheme, string title = null)
        {
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            // The window title is the translated word for Field followed by the field's
            // ExternalId, for example "Field : 17" when the translation returns "Field" and
            // ExternalId is 17.
            settings.Title = string.Format("{0} : {1}", Translations.Translation.GetTranslation("Field"), Field.ExternalId);

            TelerikTheme = telerikTheme;
            this.Field = Field;

            // History is loaded before the window opens, so the dialog shows data at once. A load
            // error is shown before the window appears.
            await GetHistory();

            windowManager.ShowDialog(this, null, settings);

            // The window manager's result is not read, and every call ends with a Cancel result.
            return new WPFDialogs.DialogResults.DialogResult(System.Windows.Forms.DialogResult.Cancel);
        }
        #endregion
    }
}
