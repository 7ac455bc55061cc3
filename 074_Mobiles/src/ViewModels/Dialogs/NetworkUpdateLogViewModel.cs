/*
 * Shows a mobile's network operator update logs for a date range in a modal dialog. Show stores
 * the mobile id, sets a default 30-day range and opens the window through the window manager. When
 * the view loads, LoadData asks the network log service for logs in that range and either replaces
 * the bound list or reports the errors through the dialog handler. Search reruns the same load
 * with whatever dates are current.
 */
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WPFDialogs.Interfaces;
using WpfControls;

namespace Mobiles.ViewModels.Dialogs
{
    public class NetworkUpdateLogViewModel : CommonListViewModel
    {
        private readonly IDialogHandler dialogHandler;
        private readonly IWindowManager windowManager;
        private readonly INetworkLogService networkLogService;
        /// <summary>
        /// Value that Show returns; it is set to OK just before the dialog opens.
        /// </summary>
        private System.Windows.Forms.DialogResult response;
        /// <summary>
        /// Set by Show and passed to each GetUpdates call, so it is still 0 if LoadData runs before
        /// Show.
        /// </summary>
        int mobileId;
        ObservableCollection<NetworkOperatorUpdateLog> _updateLogs = new ObservableCollection<NetworkOperatorUpdateLog>();
        List<NetworkOperatorUpdateLog> _selectedUpdateLogs = new List<NetworkOperatorUpdateLog>();
        NetworkOperatorUpdateLog _selectedUpdateLog;
        DateTime _fromDate;
        DateTime _toDate;

        public NetworkUpdateLogViewModel(
            IEventAggregator eventAggregator,
            IConfiguration configuration,
            IDialogHandler dialogHandler,
            IWindowManager windowManager,
            INetworkLogService networkLogService
            ) : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.windowManager = windowManager;
            this.networkLogService = networkLogService;
        }

        #region [Properties]
        public ObservableCollection<NetworkOperatorUpdateLog> UpdateLogs
        {
            get { return _updateLogs; }
            set
            {
                if (value != _updateLogs)
                {
                    _updateLogs = value;
                    NotifyOfPropertyChange(() => UpdateLogs);
                }
            }
        }
        public List<NetworkOperatorUpdateLog> SelectedUpdateLogs
        {
            get { return _selectedUpdateLogs; }
            set
            {
                if (value != _selectedUpdateLogs)
                {
                    _selectedUpdateLogs = value;
                    NotifyOfPropertyChange(() => SelectedUpdateLogs);
                }
            }
        }
        public NetworkOperatorUpdateLog SelectedUpdateLog
        {
            get { return _selectedUpdateLog; }
            set
            {
                if (value != _selectedUpdateLog)
                {
                    _selectedUpdateLog = value;
                    NotifyOfPropertyChange(() => SelectedUpdateLog);
                }
            }
        }
        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                if (value != _fromDate)
                {
                    _fromDate = value;
                    NotifyOfPropertyChange(() => FromDate);
                }
            }
        }
        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                if (value != _toDate)
                {
                    _toDate = value;
                    NotifyOfPropertyChange(() => ToDate);
                }
            }
        }
        /// <summary>
        /// Recomputed on each read as today's UTC date at midnight, while the default ToDate keeps
        /// the time of day.
        /// </summary>
        public DateTime MaxToDate => DateTime.UtcNow.Date;
        #endregion [Properties]

        #region [Events]
        /// <summary>
        /// The first load is awaited before the base handling runs, so by then the list is filled
        /// or the errors have been shown.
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
                // The finally block clears the busy flag on the error return and on exceptions
                // too.
                ShowBusyIndicator = true;
                // This local shadows the response field; it is the service result carrying
                // Success, Errors and Data.
                var response = await networkLogService.GetUpdates(mobileId, FromDate, ToDate);
                if (!response.Success)
                {
                    Dictionary<string, List<WPFDialogs.Presentation.Error>> errors = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
                    // All service errors are grouped under one translated key, and each becomes an
                    // Error built from its code as a string and its message.
                    errors.Add(Translations.Translation.GetTranslation("Load Logs"), response.Errors.Select(x => new WPFDialogs.Presentation.Error(x.Code.ToString(), x.Message)).ToList());

                    dialogHandler.ShowErrors(errors);
                    // Returning here leaves the previous UpdateLogs in place.
                    return;
                }

                // Assigning a new collection goes through the setter, which raises the change
                // notification so the view rebinds.
                UpdateLogs = new ObservableCollection<NetworkOperatorUpdateLog>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Reloads with the current FromDate and ToDate, replacing the list on success.
        /// </summary>
        public async void Search()
        {
            await LoadData();
        }
        #endregion [Events]

        #region [Methods]
        public System.Windows.Forms.DialogResult Show(int mobileId, string title)
        {
            // For example, opening the dialog at 14:00 UTC gives a range from 14:00 thirty days
            // earlier up to now.
            FromDate = DateTime.UtcNow.AddDays(-30);
            ToDate = DateTime.UtcNow;
            // This must be set before ShowDialog, because the view's load triggers LoadData, which
            // reads it.
            this.mobileId = mobileId;
            // Caliburn.Micro's window manager copies these named values onto the created window's
            // properties.
            dynamic settings = new System.Dynamic.ExpandoObject();

            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = title;
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = ResizeMode.CanResize;
            settings.MinWidth = 450;
            settings.MinHeight = 600;
            settings.MaxHeight = 700;

            response = System.Windows.Forms.DialogResult.OK;
            // ShowDialog opens the window modally, so Show returns only after the window closes.
            windowManager.ShowDialog(this, null, settings);

            return response;

        }
        #endregion [Methods]


    }
}
