/*
 * A view model for a dialog that loads one campaign's change history from the campaign service,
 * shows it in a window and lets the user narrow it down by property name. Show is the entry point.
 * It stores the campaign and theme, awaits GetHistory, and then opens the window through the
 * window manager. GetHistory keeps the full result in allHistory and fills FilterEntries and
 * History. FilterHistory rebuilds History from allHistory using the current Filter value.
 */
using Caliburn.Micro;
using Leads.Interfaces.Services;
using Leads.Presentation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using Leads.Interfaces.Services;
using Leads.Presentation;
using Telerik.Windows.Controls;
using Translations;
using WPFDialogs.DialogResults;
using WPFDialogs;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;
using Leads.Interfaces.Services;

namespace Leads.ViewModels.Dialogs
{
    public class CampaignHistoryViewModel : Screen
    {
        private readonly IWindowManager windowManager;
        private readonly ICampaignService service;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Show assigns this field, and GetHistory reads its WLOperatorId and Id, so GetHistory
        /// must not run before Show has set it.
        /// </summary>
        private Campaign Campaign ;
        private bool filterEnabled;
        private string filter;
        private List<string> filterEntries;
        public string Title { get; set; }
        public CampaignHistoryViewModel(IWindowManager windowManager,ICampaignService service, IDialogHandler dialogHandler)
        {
            this.windowManager = windowManager;
            this.service = service;
            this.dialogHandler = dialogHandler;
        }


        private Theme telerikTheme = null;
        private string themeColor = WpfHelperMethods.GetLabelColor("");
        private bool showBusyIndicator=false;
        /// <summary>
        /// Holds the full, unfiltered result of the last successful load. FilterHistory always
        /// starts from this list, so applying one filter after another never narrows the rows
        /// already narrowed.
        /// </summary>
        private List<CampaignHistory> allHistory=new List<CampaignHistory>();
        private ObservableCollection<CampaignHistory> history = new ObservableCollection<CampaignHistory>();

        public virtual Theme TelerikTheme
        {
            get { return telerikTheme; }
            set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // A null theme still replaces telerikTheme but leaves ThemeColor at its previous
                // value.
                if (value != null)
                {
                    ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                }
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }
        public string ThemeColor
        {
            get { return themeColor; }
            set
            {
                if (themeColor == value) return;
                themeColor = value;
                NotifyOfPropertyChange(() => ThemeColor);
            }
        }
        public ITranslateView TranslateView { get; set; }

        public bool ShowBusyIndicator
        {
            get { return showBusyIndicator; }
            set
            {
                if (showBusyIndicator == value) return;
                showBusyIndicator = value;
                NotifyOfPropertyChange(() => ShowBusyIndicator);
            }
        }

        public bool FilterEnabled
        {
            get { return filterEnabled; }
            set
            {
                if (filterEnabled == value) return;
                filterEnabled = value;
                NotifyOfPropertyChange(() => FilterEnabled);
            }
        }

        public string Filter
        {
            get { return filter; }
            set
            {
                if (filter == value) return;
                filter = value;
                NotifyOfPropertyChange(() => Filter);
            }
        }

        public List<string> FilterEntries
        {
            get { return filterEntries; }
            set
            {
                if (filterEntries == value) return;
                filterEntries = value;
                NotifyOfPropertyChange(() => FilterEntries);
            }
        }

        public ObservableCollection<CampaignHistory> History
        {
            get { return history; }
            set
            {
                if (history == value) return;
                history = value;
                NotifyOfPropertyChange(() => History);
            }
        }
        /// <summary>
        /// The busy indicator is cleared in the finally block. This happens whether the call
        /// succeeds, reports failure, or throws.
        /// </summary>
        public async Task GetHistory()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetCampaignHistories(Campaign.WLOperatorId, Campaign.Id);
                // On failure the errors are shown and the method returns early. History,
                // allHistory and FilterEntries keep whatever they held before.
                if (! response.Success)
                {
                     dialogHandler.ShowErrors(Translation.GetTranslation("Load History"), response.Errors);
                     return;
                }

                // The property names become the filter choices. Rows with properties "Name",
                // "Name" and "Status" give the two entries "Name" and "Status".
                FilterEntries = response.Data.Select(x => x.Property).Distinct().ToList();
                allHistory = response.Data;
                History = new ObservableCollection<CampaignHistory>(response.Data);
                // These lines set the backing fields directly, so no change notification is raised
                // for Filter or FilterEnabled here.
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
            // A null, empty or whitespace-only filter restores every loaded row.
            if (string.IsNullOrWhiteSpace(filter))
            {
                History = new ObservableCollection<CampaignHistory>(allHistory);
                return;
            }
            // The match is exact and case-sensitive. With the filter "Status", only rows whose
            // Property is exactly "Status" are kept.
            History = new ObservableCollection<CampaignHistory>(allHistory.Where(x => x.Property == filter).ToList());
        }
        public void TranslateNow()
        {
            TranslateView?.TranslateNow();
        }
        /// <summary>
        /// The window settings are built first. The ExpandoObject lets the window manager read
        /// WindowStyle, ResizeMode, MinWidth and Title as named values.
        /// </summary>
        public async Task<DialogResult> Show(Campaign Campaign, Theme telerikTheme,string title=null)
        {   
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 300;
            settings.Title = $"{Translation.GetTranslation("Campaign")} : {Campaign.ExternalId}";


            TelerikTheme = telerikTheme;
            this.Campaign = Campaign;
            // The history is awaited before the dialog opens, so the window appears with data
            // already loaded or with the load errors already shown.
            await GetHistory();
            windowManager.ShowDialog(this, null, settings);
            // The method returns Cancel in every case, whatever happens in the dialog.
            return new DialogResult(System.Windows.Forms.DialogResult.Cancel);
        }
    }
}
