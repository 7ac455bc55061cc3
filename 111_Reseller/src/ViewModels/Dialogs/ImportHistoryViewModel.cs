/*
 * Shows a modal window listing the import history rows for one imported item. Show stores the id
 * and opens the window through the window manager. When the view loads, ViewLoaded awaits
 * LoadData, which asks the history service for rows matching the base class's operator id and that
 * stored id, then replaces Histories so the bound list refreshes. The id must therefore be set
 * before the window is shown.
 */
#nullable enable
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Reseller.Presentations;
using Reseller.Services;
using Reseller.Views.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls;

namespace Reseller.ViewModels.Dialogs
{
    public class ImportHistoryViewModel : CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IWindowManager windowManager;
        private readonly IHistoryService historyService;
        private WPFDialogs.DialogResults.DialogResult response;
        /// <summary>
        /// Set by Show before the window opens and read by LoadData once the view has loaded.
        /// </summary>
        private int importedId;
        private ObservableCollection<Imported_LorvaNoHistory> histories=new();

        public ObservableCollection<Imported_LorvaNoHistory> Histories
        {
            get { return histories; }
            // Assigning the same instance is ignored, so only a different collection raises the
            // change notification.
            set { if (value == histories) return;
                histories = value;
                NotifyOfPropertyChange(() => Histories);
            }
        }

        private Imported_LorvaNoHistory selectedHistory;

        public Imported_LorvaNoHistory SelectedHistory
        {
            get { return selectedHistory; }
            set { if (value == selectedHistory) return;
                selectedHistory = value;
                NotifyOfPropertyChange(() => SelectedHistory);
            }
        }
        /// <summary>
        /// Adding to or removing from this list in place raises no notification; only assigning a
        /// different list does.
        /// </summary>
        private List<Imported_LorvaNoHistory> selectedHistories=new();

        public List<Imported_LorvaNoHistory> SelectedHistories
        {
            get { return selectedHistories; }
            set { if (value == selectedHistories) return;
                selectedHistories = value;
                NotifyOfPropertyChange(() => SelectedHistories);
            }
        }

        public ImportHistoryViewModel(IEventAggregator eventAggregator, IConfiguration configuration,
            IDialogHandler dialogHandler,IWindowManager windowManager,
            IHistoryService historyService) : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.windowManager = windowManager;
            this.historyService = historyService;
        }

        /// <summary>
        /// Because the method is async void, exceptions from LoadData are not returned to any
        /// caller, and the base handler runs only after the history request has finished.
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
                var response = await historyService.GetImportedHistory(WloperatorId, importedId);
                // On a failed response the current Histories stay as they were, and the finally
                // block still clears the busy flag.
                if (!response.Success) return;
                // A new collection is built from the returned data, so the setter's reference
                // check passes and the view rebinds.
                Histories = new(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
            
        }


      
        /// <summary>
        /// The window is opened modally, so this call returns only after the window has closed.
        /// </summary>
        public WPFDialogs.DialogResults.DialogResult Show(int importedId,string title)
        {
            this.importedId = importedId;
            // The window manager reads these dynamic properties and applies them to the window it
            // creates.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;
            settings.MinWidth = 450;
            settings.MinHeight = 600;
            //Open dialog for ViewModels
            windowManager.ShowDialog(this,null,settings);
            return response;
        }
    }
}
