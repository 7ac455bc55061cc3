/*
 * Loads the change history of one lead field and shows it in a modal Caliburn.Micro dialog, with
 * an optional filter by property name. Show stores the operator id, field and theme, then awaits
 * GetHistory so the data is fetched before the window opens. GetHistory keeps the full result in
 * allHistory and a display copy in History. FilterHistory rebuilds History from allHistory on each
 * call, so narrowing and widening the filter never loses rows.
 */
using Caliburn.Micro;
using CommonDTO;
using Leads.Interfaces.Services;
using Leads.Presentation;
using System;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace Leads.ViewModels.Dialogs
{
    public class LeadFieldHistoryViewModel : Screen
    {
        #region Fields Private

        private readonly IWindowManager windowManager;
        private readonly ILeadFieldService service;
        private readonly IDialogHandler dialogHandler;

        private LeadField leadField;
        private Int32 wlOperatorId;

        private Boolean filterEnabled;
        private String filter;
        private List<String> filterEntries;

        private Theme telerikTheme = null;
        private String themeColor = WpfHelperMethods.GetLabelColor("");

        private Boolean showBusyIndicator = false;
        /// <summary>
        /// Unfiltered rows from the last successful load; FilterHistory reads this list but never
        /// changes it.
        /// </summary>
        private List<LeadFieldHistory> allHistory = new List<LeadFieldHistory>();
        private ObservableCollection<LeadFieldHistory> history = new ObservableCollection<LeadFieldHistory>();

        #endregion

        #region Constructors

        public LeadFieldHistoryViewModel(IWindowManager windowManager, ILeadFieldService service, IDialogHandler dialogHandler)
        {
            this.windowManager = windowManager;
            this.service = service;
            this.dialogHandler = dialogHandler;
        }

        #endregion

        #region Properties

        public String Title { get; set; }
            
        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                // Assigning the same theme again returns early, so ThemeColor is not recomputed; a
                // null theme keeps the previous ThemeColor.
                if (telerikTheme == value)
                    return;

                telerikTheme = value;
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        
        public String ThemeColor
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
        
        public ITranslateView TranslateView { get; set; }
        
        public Boolean ShowBusyIndicator
        {
            get
            {
                return showBusyIndicator;
            }
            set
            {
                if (showBusyIndicator == value)
                    return;

                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public Boolean FilterEnabled
        {
            get
            {
                return filterEnabled;
            }
            set
            {
                if (filterEnabled == value)
                    return;

                filterEnabled = value;
                NotifyOfPropertyChange(() => FilterEnabled);
            }
        }

        public string Filter
        {
            get
            {
                return filter;
            }
            set
            {
                if (filter == value)
                    return;

                filter = value;
                NotifyOfPropertyChange(() => Filter);
            }
        }

        public List<string> FilterEntries
        {
            get
            {
                return filterEntries;
            }
            set
            {
                if (filterEntries == value)
                    return;

                filterEntries = value;
                NotifyOfPropertyChange(() => FilterEntries);
            }
        }

        public ObservableCollection<LeadFieldHistory> History
        {
            get
            {
                return history;
            }
            set
            {
                if (history == value)
                    return;

                history = value;
                NotifyOfPropertyChange(() => History);
            }
        }

        #endregion

        #region Methods Public

        public async Task GetHistory()
        {
            try
            {
                ShowBusyIndicator = true;
                // Needs leadField and wlOperatorId, which Show sets first; if GetHistory runs
                // before Show, leadField is null and reading LeadId throws.
                var response = await service.GetHistories(wlOperatorId, leadField.LeadId, leadField.Id);
                // On failure the errors are shown and the method returns, keeping the earlier rows
                // and filter entries; the finally block still hides the busy indicator.
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load History"), response.Errors);
                    return;
                }

                // One entry per distinct property name in the order first seen, so rows for Name,
                // Name and Phone give the entries Name and Phone.
                FilterEntries = response.Data.Select(x => x.Property).Distinct().ToList();

                allHistory = response.Data;
                History = new ObservableCollection<LeadFieldHistory>(response.Data);
                // Writes the backing fields directly, so no change notification is raised for
                // Filter or FilterEnabled here.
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
            // An empty or whitespace filter shows every row. Otherwise only rows whose Property
            // equals the filter exactly (case-sensitive) are kept, so a filter of Phone keeps one
            // row out of Name, Name and Phone.
            if (String.IsNullOrWhiteSpace(Filter))
            {
                History = new ObservableCollection<LeadFieldHistory>(allHistory);
            }
            else
            {
                History = new ObservableCollection<LeadFieldHistory>(allHistory.Where(x => x.Property == Filter).ToList());
            }
        }

        public void TranslateNow()
        {
            // Does nothing when no view has been attached to TranslateView.
            TranslateView?.TranslateNow();
        }

        public async Task<DialogResult> Show(LeadField leadField, Int32 wlOperatorId, Theme telerikTheme, string title = null)
        {
            // Caliburn.Micro applies these dynamic properties to the created window, so each name
            // must match a WPF Window property.
            dynamic settings = new System.Dynamic.ExpandoObject();

            this.wlOperatorId = wlOperatorId;

            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.Title = string.Format("{0} : {1}", Translation.GetTranslation("LeadField"), leadField.FieldId);

            TelerikTheme = telerikTheme;
            this.leadField = leadField;
            // Awaited before ShowDialog, so the dialog opens with rows already loaded, or after
            // any load errors have been shown.
            await GetHistory();

            //Open Dialog
            windowManager.ShowDialog(this, null, settings);

            // Cancel is the only result returned, whatever the user did in the dialog.
            return new DialogResult(System.Windows.Forms.DialogResult.Cancel);
        }

        #endregion
    }
}
