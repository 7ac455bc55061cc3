/*
 * Loads and lists call logs for a date range and tracks which rows are selected. LoadData asks
 * ICallLogService for logs using the inherited operator and company ids. When no range has been
 * supplied, it defaults to the current calendar month. HandleRefresh stores the range it receives
 * before handing off to the base class. Changing the collection or the multi-row selection
 * recalculates the row count text. Changing the single current row publishes a
 * SelectionChangedEvent.
 */
namespace ResellerPBXStatus.ViewModels
{
    #region using

    using Caliburn.Micro;

    using Events;
    using Events.Enums;

    using Microsoft.Extensions.Configuration;

    using ResellerPBXStatus.Interfaces.Services;
    using ResellerPBXStatus.Presentations;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    using WpfControls;

    using WPFDialogs.Interfaces;

    #endregion

    public class ResellerCallLogListViewModel : CommonListViewModel
    {
        private readonly ICallLogService service;
        private readonly IDialogHandler dialogHandler;
        private LorvaNoCallLog selectedCallLog;
        private ObservableCollection<LorvaNoCallLog> callLogs = new ObservableCollection<LorvaNoCallLog>();
        private List<LorvaNoCallLog> selectedCallLogs = new List<LorvaNoCallLog>();
        /// <summary>
        /// A null bound means LoadData fills in the current month. Once filled in, the value stays
        /// until HandleRefresh overwrites it.
        /// </summary>
        private DateTime? fromDate = null;
        private DateTime? toDate = null;

        public ResellerCallLogListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ICallLogService service, IDialogHandler dialogHandler)
            : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
        }

        public ObservableCollection<LorvaNoCallLog> CallLogs
        {
            get => callLogs;
            set
            {
                // This is a reference check, so a new collection with the same contents still
                // counts as a change.
                if (callLogs == value)
                {
                    return;
                }

                callLogs = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => CallLogs);
            }
        }

        public List<LorvaNoCallLog> SelectedCallLogs
        {
            get => selectedCallLogs;
            set
            {
                if (selectedCallLogs == value)
                {
                    return;
                }

                selectedCallLogs = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedCallLogs);
            }
        }

        public LorvaNoCallLog SelectedCallLog
        {
            get => selectedCallLog;
            set
            {
                if (selectedCallLog == value)
                {
                    return;
                }

                selectedCallLog = value;
                // The event carries the new row, which may be null, and this view model's runtime
                // type. It is published before the property-changed notification.
                this.EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
                NotifyOfPropertyChange(() => SelectedCallLog);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                // The finally block clears the indicator on every exit path: success, a failed
                // response, or an exception from the service call.
                this.ShowBusyIndicator = true;

                if (!fromDate.HasValue)
                {
                    fromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                }

                if (!toDate.HasValue)
                {
                    // The first day of next month minus one day gives the last day of this month.
                    // For example, a 30-day month ends on day 30 and February ends on day 28 or
                    // 29. The time part is midnight.
                    toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                }

                var response = await service.GetLorvaNoCallLogs(WloperatorId, CompanyId, fromDate.Value, toDate.Value);
                // On failure the errors are shown and CallLogs keeps its previous contents.
                if (!response.Success)
                {
                    this.dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Call Logs"), response.Errors);
                    return;
                }

                CallLogs = new ObservableCollection<LorvaNoCallLog>(response.Data);
            }
            finally
            {
                this.ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// The range is stored before the base call, so any load that runs from it sees the new
        /// bounds. Passing null bounds resets them to the current-month default.
        /// </summary>
        public override Task HandleRefresh(RefreshReason refreshReason, int companyId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            this.fromDate = fromDate;
            this.toDate = toDate;
            return base.HandleRefresh(refreshReason, companyId, fromDate, toDate);
        }
    }
}
