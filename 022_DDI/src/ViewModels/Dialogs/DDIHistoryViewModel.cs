/*
 * Dialog view model that loads the history entries for one company and DDI, then appends further
 * pages on request. Show stores the two IDs and opens the window as a modal dialog through the
 * window manager. When the view loads, LoadData fetches the first batch and, if the response
 * reports more than one page, records the page size and the next page number. LoadMoreHistory
 * requests that page, appends its items to Histories, and either advances the page or clears
 * ShowLoadMore. Both loads raise the busy indicator and leave the list unchanged when the response
 * is unsuccessful.
 */
using Caliburn.Micro;
using CommonDTO;
using DDI.Interfaces;
using DDI.Presentation;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using WPFDialogs.Interfaces;
using WpfControls;

namespace DDI.ViewModels.Dialogs
{
    public class DDIHistoryViewModel : CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IWindowManager windowManager;
        private readonly IHistoryService historyService;

        /// <summary>
        /// Set only by Show, and passed to both service calls, so Show must run before the view
        /// loads.
        /// </summary>
        private int companyID;
        private int ddiID;
        
        private ObservableCollection<DDIHistory> histories = new ObservableCollection<DDIHistory>();
        private DDIHistory selectedHistory;
        private List<DDIHistory> selectedHistories = new List<DDIHistory>();
        
        /// <summary>
        /// Set true while the responses report further pages.
        /// </summary>
        private bool showLoadMore = false;
        public bool ShowLoadMore
        {
            get { return showLoadMore; }
            set
            {
                if (showLoadMore == value)
                    return;

                showLoadMore = value;
                NotifyOfPropertyChange(() => ShowLoadMore);
            }
        }

        public DDIHistoryViewModel(IEventAggregator eventAggregator, IConfiguration configuration,
            IDialogHandler dialogHandler, IWindowManager windowManager, IHistoryService historyService)
            : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.windowManager = windowManager;
            this.historyService = historyService;
        }

        public ObservableCollection<DDIHistory> Histories
        {
            get { return histories; }
            set
            {
                if (histories == value)
                    return;

                histories = value;
                NotifyOfPropertyChange(() => Histories);
            }
        }

        public DDIHistory SelectedHistory
        {
            get { return selectedHistory; }
            set
            {
                if (selectedHistory == value)
                    return;

                selectedHistory = value;
                NotifyOfPropertyChange(() => SelectedHistory);
            }
        }

        public List<DDIHistory> SelectedHistories
        {
            get { return selectedHistories; }
            set
            {
                if (selectedHistories == value)
                    return;

                selectedHistories = value;
                NotifyOfPropertyChange(() => SelectedHistories);
            }
        }

        /// <summary>
        /// pageNumber holds the next page to request and pageSize the size the service reported;
        /// both stay 0 until a response reports more than one page.
        /// </summary>
        private int pageNumber;
        private int pageSize;

        /// <summary>
        /// LoadData is awaited first, so the base ViewLoaded runs only after the first load has
        /// finished.
        /// </summary>
        public override async void ViewLoaded()
        {
            await LoadData();
            base.ViewLoaded();
        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                // -1 is passed for both page number and page size; the paging values used later
                // come from this response.
                var response = await historyService.GetDDIHistory(companyID, ddiID, -1, -1);
                
                if (!response.Success)
                {
                    ShowBusyIndicator = false;
                    return;
                }

                // Assigning a new collection replaces any earlier list and raises the property
                // change for the binding.
                Histories = new ObservableCollection<DDIHistory>(response.Data);

                // Example: with TotalPages 3 and PageNumber 1, pageNumber becomes 2. With a single
                // page, ShowLoadMore is not touched here and keeps its current value.
                if (response.TotalPages > 1)
                {
                    ShowLoadMore = true;
                    pageSize = response.PageSize;
                    pageNumber = response.PageNumber + 1;
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public void Show(int companyID, int ddiID, string title)
        {
            this.companyID = companyID;
            this.ddiID = ddiID;
            
            // The window manager applies these properties to the window it creates; NoResize fixes
            // the size within the given minimum and maximum.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 450; 
            settings.MinHeight = 600;
            settings.MaxWidth = 1250;
            settings.MaxHeight = 1000;
            windowManager.ShowDialog(this, null, settings);
        }

        public async Task LoadMoreHistory()
        {
            try
            {
                ShowBusyIndicator = true;
                // Uses the page number and size recorded by the previous load.
                var response = await historyService.GetDDIHistory(companyID, ddiID, pageNumber, pageSize);

                if (!response.Success)
                {
                    ShowBusyIndicator = false;
                    return;
                }

                foreach (var DDIHistory in response.Data)
                {
                    // Items are appended to the existing collection, so earlier entries stay in
                    // place.
                    Histories.Add(DDIHistory);
                }

                // When the last page arrives, pageNumber is left equal to TotalPages and
                // ShowLoadMore is cleared.
                if (response.TotalPages > pageNumber)
                {
                    // Example: with TotalPages 3 and page 2 received, 3 > 2 sets pageNumber to 3;
                    // after page 3, 3 > 3 is false.
                    ShowLoadMore = true;
                    pageSize = response.PageSize;
                    pageNumber = response.PageNumber + 1;
                }
                else
                {
                    ShowLoadMore = false;
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
