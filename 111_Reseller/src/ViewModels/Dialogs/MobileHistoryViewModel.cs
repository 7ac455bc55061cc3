/*
 * Dialog view model that shows the change history of one mobile in a list. Show stores the mobile
 * id and opens this view model as a modal window through the window manager. When the view loads,
 * LoadData asks the history service for that mobile's history under the operator id from the base
 * class and replaces the bound collection. The busy indicator is raised during the fetch and
 * cleared in a finally block.
 */
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Reseller.Services;
using Reseller.Presentations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;

using WpfControls;

namespace Reseller.ViewModels.Dialogs
{
    public class MobileHistoryViewModel: CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IWindowManager windowManager;
        private readonly IHistoryService historyService;
        private DialogResult response;

        /// <summary>
        /// Set by Show before the window opens. LoadData reads it, so the dialog must be opened
        /// through Show.
        /// </summary>
        private int mobileId;

        /// <summary>
        /// The bound list is replaced as a whole on each load rather than edited in place.
        /// </summary>
        ObservableCollection<MobileHistory> histories = new();
        public ObservableCollection<MobileHistory> Histories
        {
            get { return histories; }
            set
            {
                // Reference check: only assigning a different collection raises a change
                // notification.
                if (histories == value)
                    return;

                histories = value;
                NotifyOfPropertyChange(() => Histories);
            }
        }

        MobileHistory? selectedHistory;
        public MobileHistory? SelectedHistory
        {
            get=> selectedHistory;
            set
            {
                if(selectedHistory == value)
                    return;

                selectedHistory = value;
                NotifyOfPropertyChange(()=> SelectedHistory);
            }
        }

        
        List<MobileHistory> selectedHistories = new();
        public List<MobileHistory> SelectedHistories
        {
            get => selectedHistories;
            set
            {
                if(selectedHistories == value)
                    return;

                selectedHistories = value;
                NotifyOfPropertyChange(()=> SelectedHistories);
            }
        }

        public MobileHistoryViewModel(
            IEventAggregator eventAggregator,
            IConfiguration configuration,
            IDialogHandler dialogHandler,
            IWindowManager windowManager,
            IHistoryService historyService)
            : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.windowManager = windowManager;
            this.historyService = historyService;
        }

        /// <summary>
        /// This is async void because it overrides a void hook. The base ViewLoaded runs only after
        /// the data has loaded.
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

                var response = await historyService.GetMobileHistory(
                    WloperatorId,
                    mobileId);

                // On failure the previous Histories stay in place and the returned errors are not
                // shown here.
                if (!response.Success)
                {
                    ShowBusyIndicator = false;
                    return;
                }

                // A new collection instance is assigned so the setter's reference check passes and
                // the view is notified.
                Histories = new ObservableCollection<MobileHistory>(response.Data);
            }
            finally
            {
                // Runs on success, on failure and when an exception is thrown, so the indicator
                // never stays on.
                ShowBusyIndicator = false;
            }
        }

        public DialogResult Show(int mobileId, string title)
        {
            this.mobileId = mobileId;

            // Window settings are passed as an ExpandoObject, whose members the window manager
            // applies by name to the window it creates.
            dynamic settings = new ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.NoResize;
            settings.MinWidth = 450;
            settings.MinHeight = 600;

            windowManager.ShowDialog(this, null, settings);

            return response;
        }

    }
}
