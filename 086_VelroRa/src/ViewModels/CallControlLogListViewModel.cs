/*
 * Shows the call-control logs of the current operator and company for a date range and keeps the
 * selection in step with the rest of the screen. HandleRefresh stores the range it is given in the
 * shared fromDate and toDate fields, and LoadData reads them, filling any missing end with the
 * current month before asking the service. A successful load replaces the whole collection through
 * its property, so the row count text and the view are updated together. Changing the single
 * selected row publishes a SelectionChangedEvent on the event aggregator.
 */
using Caliburn.Micro;
using CommonDTO;
using Events;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using VelroRa.Interfaces.Services;
using VelroRa.Presentations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Translations;
using WpfControls;
using WpfControls.Interfaces;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace VelroRa.ViewModels
{
    public class CallControlLogListViewModel: CommonListViewModel
    {
        private readonly ICallControlLogService service;
        private readonly IDialogHandler dialogHandler;

        private CallControlLog selectedCallControlLog;
        private ObservableCollection<CallControlLog> callControlLogs = new ObservableCollection<CallControlLog>();
        private List<CallControlLog> selectedCallControlLogs = new List<CallControlLog>();
        /// <summary>
        /// Null until a refresh supplies a date; LoadData then sets the missing bound to the
        /// current month and keeps it for later loads.
        /// </summary>
        private DateTime? fromDate = null;
        private DateTime? toDate = null;

        public CallControlLogListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ICallControlLogService service, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
        }

        public ObservableCollection<CallControlLog> CallControlLogs
        {
            get => callControlLogs;
            set
            {
                // The reference check skips the row count update and the change notification when
                // the same collection is assigned again.
                if (callControlLogs == value)
                    return;

                callControlLogs = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => CallControlLogs);
            }
        }
        public List<CallControlLog> SelectedCallControlLogs
        {
            get => selectedCallControlLogs;
            set
            {
                if (selectedCallControlLogs == value)
                    return;

                selectedCallControlLogs = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedCallControlLogs);
            }
        }
        public CallControlLog SelectedCallControlLog
        {
            get => selectedCallControlLog;
            set
            {
                if (selectedCallControlLog == value)
                    return;

                selectedCallControlLog = value;
                // The event carries the new row, which may be null, together with this view
                // model's type.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedCallControlLog);
            }
        }

        /// <summary>
        /// lists call-control logs for the operator and company within the date range. On failure the
        /// errors are shown and the previous list stays in place.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // Example: on 15 March, fromDate becomes 1 March; toDate becomes 1 April minus one
                // day, which is 31 March at midnight.
                fromDate ??= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                toDate ??= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);

                var response = await service.GetCallControlLogs(WloperatorId, CompanyId, fromDate.GetValueOrDefault(), toDate.GetValueOrDefault());

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Call Logs"), response.Errors);
                    return;
                }

                // Assigning through the property, not the field, updates the row count text and
                // notifies the view.
                CallControlLogs = new ObservableCollection<CallControlLog>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            // The range is stored before the call is passed on, so a later LoadData uses it. A
            // null date, as from a refresh that gives none, falls back to the current month there.
            this.fromDate = fromDate;
            this.toDate = toDate;
            return base.HandleRefresh(refreshReason, companyId, fromDate, toDate);
        }
    }
}
