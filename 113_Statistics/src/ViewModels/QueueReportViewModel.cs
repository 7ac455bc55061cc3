/*
 * Loads one of the twelve queue statistics report kinds handled in LoadData for a selected queue,
 * and puts the rows in front of the view. The selected queue, the report kind and the custom
 * service level are bound properties. LoadData reads them, returns early when no queue is
 * selected, and otherwise hands off to a loader per report kind. Daily, hourly and agent reports
 * are requested without a date range, while every other kind also passes fromDate and toDate. Each
 * loader replaces QueueReports on success, or shows errors and keeps the old rows on failure. A
 * RefreshEvent sets new dates and reloads.
 */
using ApiClients.QueueAPI.Interfaces;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Microsoft.Extensions.Configuration;
using QueueService.Contracts.DTOs;
using Statistics.Enums;
using Statistics.Interfaces.Services;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using WpfControls;
using WPFDialogs.Interfaces;

namespace Statistics.ViewModels
{
    public class QueueReportViewModel : CommonListViewModel
    {
        #region Variables

        private readonly IDialogHandler dialogHandler;
        private readonly IQueueReportService service;

        /// <summary>
        /// Typed as object because each report kind yields a collection of a different row type.
        /// </summary>
        private object queueReports;
        /// <summary>
        /// Starts as an empty list and is only replaced through the Queues setter.
        /// </summary>
        private List<QueueDTO> queues = new List<QueueDTO>();
        /// <summary>
        /// Passed as the queue identifier to every report request; a null or empty value stops
        /// LoadData before any request.
        /// </summary>
        private string selectedQueue;
        /// <summary>
        /// Passed unchanged to every report request; starts at zero.
        /// </summary>
        private int customServiceLevel = 0;
        /// <summary>
        /// Both bounds start at construction time and are sent only by the date-based report kinds.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Not initialized, so it holds the enum's zero value until the view sets ReportType.
        /// </summary>
        private QueueReportType reportType;

        #endregion Variables

        #region Constructors

        public QueueReportViewModel
        (
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IDialogHandler dialogHandler,
            IQueueReportService service
        )
            : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.service = service;
        }

        #endregion Constructors

        #region Properties

        public object QueueReports
        {
            get { return queueReports; }
            set
            {
                if (queueReports == value)
                    return;

                queueReports = value;
                NotifyOfPropertyChange(() => QueueReports);
            }
        }

        public List<QueueDTO> Queues
        {
            get { return queues; }
            set
            {
                if (queues == value)
                    return;

                queues = value;
                NotifyOfPropertyChange(() => Queues);
            }
        }

        public int CustomServiceLevel
        {
            get { return customServiceLevel; }
            set
            {
                if (customServiceLevel == value)
                    return;

                customServiceLevel = value;
                NotifyOfPropertyChange(() => CustomServiceLevel);
            }
        }

        /// <summary>
        /// Changing the queue only notifies the view; nothing reloads until LoadData runs.
        /// </summary>
        public string SelectedQueue
        {
            get { return selectedQueue; }
            set
            {
                if (selectedQueue == value)
                    return;

                selectedQueue = value;
                NotifyOfPropertyChange(() => SelectedQueue);
            }
        }

        /// <summary>
        /// As with SelectedQueue, the setter does not start a load.
        /// </summary>
        public QueueReportType ReportType
        {
            get { return reportType; }
            set
            {
                if (reportType == value)
                    return;

                reportType = value;
                NotifyOfPropertyChange(() => ReportType);
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                if (fromDate == value)
                    return;

                fromDate = value;
                NotifyOfPropertyChange(() => FromDate);
            }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                if (toDate == value)
                    return;

                toDate = value;
                NotifyOfPropertyChange(() => ToDate);
            }
        }

        #endregion Properties

        #region Functions

        /// <summary>
        /// The early return for an empty queue still passes through finally, so the busy indicator
        /// is cleared. A report kind without a case leaves QueueReports unchanged.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                if (string.IsNullOrEmpty(SelectedQueue))
                    return;

                switch (ReportType)
                {
                    case QueueReportType.Daily: await LoadDailyReports(); break;
                    case QueueReportType.Hourly: await LoadHourlyQueueReport(); break;
                    case QueueReportType.Agent: await LoadAgentQueueReport(); break;
                    case QueueReportType.Agent_by_Day: await LoadQueueAgentByDay(); break;
                    case QueueReportType.Hour_based_pr_weekday: await LoadQueueHourBasedPrWeekday(); break;
                    case QueueReportType.Incoming_Numbers: await LoadQueueIncomingNumbers(); break;
                    case QueueReportType.Incoming_Numbers_without_grouping: await LoadQueueIncomingCalls(); break;
                    case QueueReportType.Monthly: await LoadQueueMonthly(); break;
                    case QueueReportType.Period: await LoadQueuePeriod(); break;
                    case QueueReportType.Unanswered_Calls: await LoadQueueUnansweredCalls(); break;
                    case QueueReportType.Unanswered_Calls_Without_filter: await LoadQueueUnansweredWithoutFilterCalls(); break;
                    case QueueReportType.WeekDay: await LoadQueueWeekday(); break;
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override async void Handle(RefreshEvent message)
        {
            // Missing bounds default to the current time. The fields are written directly, so
            // FromDate and ToDate raise no change notification here.
            fromDate = message.FromDate ?? DateTime.Now;
            toDate = message.ToDate ?? DateTime.Now;
            await LoadData();
        }

        /// <summary>
        /// One of three loaders that send only the company, queue and service level, so the service
        /// gets no date range for them. On failure the errors are shown under the "Load Data" title
        /// and QueueReports keeps its previous collection. Rows are wrapped in the order the
        /// service returns them, with no sorting here.
        /// </summary>
        private async Task LoadDailyReports()
        {
            var response = await service.GetDailyQueueReport(CompanyId, SelectedQueue, CustomServiceLevel);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueDailyReport>(response.Data);
        }

        /// <summary>
        /// Like the daily loader, this sends no dates.
        /// </summary>
        private async Task LoadHourlyQueueReport()
        {
            var response = await service.GetHourlyQueueReport(CompanyId, SelectedQueue, CustomServiceLevel);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueHourlyReport>(response.Data);
        }

        /// <summary>
        /// The last of the loaders that send no dates.
        /// </summary>
        private async Task LoadAgentQueueReport()
        {
            var response = await service.GetAgentQueueReport(CompanyId, SelectedQueue, CustomServiceLevel);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueAgentReport>(response.Data);
        }

        /// <summary>
        /// From here on, each loader also passes fromDate and toDate read from the fields, so dates
        /// set through either the properties or Handle apply.
        /// </summary>
        private async Task LoadQueueAgentByDay()
        {
            var response = await service.GetQueueAgentByDayReports(CompanyId, SelectedQueue, CustomServiceLevel, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueAgentByDayReport>(response.Data);
        }

        private async Task LoadQueueHourBasedPrWeekday()
        {
            var response = await service.GetQueueHourBasedPrWeekdayReports(CompanyId, SelectedQueue, CustomServiceLevel, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueHourBasedPrWeekdayReport>(response.Data);
        }

        /// <summary>
        /// Serves the Incoming_Numbers_without_grouping kind; LoadQueueIncomingNumbers below serves
        /// Incoming_Numbers.
        /// </summary>
        private async Task LoadQueueIncomingCalls()
        {
            var response = await service.GetQueueIncomingCallsReports(CompanyId, SelectedQueue, CustomServiceLevel, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueIncomingCallsReport>(response.Data);
        }

        private async Task LoadQueueIncomingNumbers()
        {
            var response = await service.GetQueueIncomingNumbersReports(CompanyId, SelectedQueue, CustomServiceLevel, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueIncomingNumbersReport>(response.Data);
        }

        /// <summary>
        /// The monthly, period and weekday loaders differ only in the service call and row type;
        /// each passes the same queue, service level and dates.
        /// </summary>
        private async Task LoadQueueMonthly()
        {
            var response = await service.GetQueueMonthlyReports(CompanyId, SelectedQueue, CustomServiceLevel, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueMonthlyReport>(response.Data);
        }

        private async Task LoadQueuePeriod()
        {
            var response = await service.GetQueuePeriodReports(CompanyId, SelectedQueue, CustomServiceLevel, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueuePeriodReport>(response.Data);
        }

        private async Task LoadQueueUnansweredCalls()
        {
            var response = await service.GetQueueUnansweredCallsReports(CompanyId, SelectedQueue, CustomServiceLevel, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueUnansweredCallsReport>(response.Data);
        }

        /// <summary>
        /// Serves Unanswered_Calls_Without_filter; the loader above serves Unanswered_Calls.
        /// </summary>
        private async Task LoadQueueUnansweredWithoutFilterCalls()
        {
            var response = await service.GetQueueUnansweredCallsWithoutFilterReports(CompanyId, SelectedQueue, CustomServiceLevel, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueUnansweredCallsWithoutFilterReport>(response.Data);
        }

        /// <summary>
        /// Serves the WeekDay kind, which is separate from Hour_based_pr_weekday handled by
        /// LoadQueueHourBasedPrWeekday.
        /// </summary>
        private async Task LoadQueueWeekday()
        {
            var response = await service.GetQueueWeekdayReports(CompanyId, SelectedQueue, CustomServiceLevel, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            QueueReports = new ObservableCollection<QueueWeekdayReport>(response.Data);
        }
        #endregion Functions
    }
}
