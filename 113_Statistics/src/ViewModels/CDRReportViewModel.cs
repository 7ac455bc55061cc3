/*
 * Loads one of several call-detail reports for the current company over a date range and puts the
 * rows in front of the view. Two things lead to LoadData: choosing a report kind in the drop-down,
 * or a RefreshEvent that carries new dates. LoadData then hands off to one loader per report kind.
 * Each loader asks the report service for rows of its own type. On success it replaces CDRSource
 * with a new collection. On failure it shows the errors and leaves the earlier rows in place. The
 * busy indicator is raised for the whole load.
 */
using AutoMapper;
using Caliburn.Micro;
using Events;
using Microsoft.Extensions.Configuration;
using Statistics.Enums;
using Statistics.Interfaces.Services;
using Statistics.Presentations;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Telerik.WinControls.UI.Data;
using WpfControls;
using WPFDialogs.Interfaces;

namespace Statistics.ViewModels
{
    public class CDRReportViewModel : CommonListViewModel
    {
        #region Variables

        private readonly IDialogHandler dialogHandler;
        private readonly ICDRReportService reportService;

        /// <summary>
        /// Typed as object because each report kind yields a collection of a different row type;
        /// the view binds to whichever collection was assigned last.
        /// </summary>
        private object cdrSource;
        /// <summary>
        /// Both bounds start at construction time. The loaders read these fields directly, so they
        /// pick up values set either through FromDate and ToDate or by Handle.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Report kind used by LoadData until the drop-down changes it, so a load before any
        /// selection fetches call-duration rows.
        /// </summary>
        private CDRReportType reportType = CDRReportType.CallDuration;

        #endregion Variables

        #region Constructors

        public CDRReportViewModel
        (
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IDialogHandler dialogHandler,
            ICDRReportService reportService
        )
            : base(configuration, eventAggregator)
        {
            this.dialogHandler = dialogHandler;
            this.reportService = reportService;
        }

        #endregion Constructors

        #region Properties

        public object CDRSource
        {
            get { return cdrSource; }
            set
            {
                if (cdrSource == value)
                    return;

                cdrSource = value;
                NotifyOfPropertyChange(() => CDRSource);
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
        /// The try/finally clears the busy indicator even when a service call throws. A report kind
        /// with no case here loads nothing and keeps the old rows. TranslateNow is called after
        /// every load that returns normally, including one whose loader only showed errors.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                switch (reportType)
                {
                    case CDRReportType.ConcurrentCalls: await LoadConcurrentCalls(); break;
                    case CDRReportType.NumberOfCalls: await LoadNumberOfCalls(); break;
                    case CDRReportType.CallDuration: await LoadCallDuration(); break;
                    case CDRReportType.TotalAgentData: await LoadTotalAgentData(); break;
                    case CDRReportType.InboundCalls: await LoadInboundCalls(); break;
                    case CDRReportType.MobileCDR: await LoadMobileCDR(); break;
                }

                TranslateView?.TranslateNow();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// On a failed response, the errors go to the dialog handler under the "Load Data" title
        /// and CDRSource keeps its earlier value. The other loaders below follow the same pattern,
        /// each with its own service call and row type.
        /// </summary>
        private async Task LoadConcurrentCalls()
        {
            var response = await reportService.GetCDRConcurrentCallReports(CompanyId, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            CDRSource = new ObservableCollection<CDRConcurrentCallReport>(response.Data);
        }

        public async Task LoadNumberOfCalls()
        {
            var response = await reportService.GetCDRNumberOfCallReports(CompanyId, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            CDRSource = new ObservableCollection<CDRNumberOfCallReport>(response.Data);
        }

        private async Task LoadCallDuration()
        {
            var response = await reportService.GetCDRCallDurationReports(CompanyId, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            CDRSource = new ObservableCollection<CDRCallDurationReport>(response.Data);
        }

        private async Task LoadTotalAgentData()
        {
            var response = await reportService.GetCDRTotalAgentDataReports(CompanyId, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            CDRSource = new ObservableCollection<CDRTotalAgentReport>(response.Data);
        }

        private async Task LoadInboundCalls()
        {
            var response = await reportService.GetCDRInboundCallReports(CompanyId, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            CDRSource = new ObservableCollection<CDRInboundCallReport>(response.Data);
        }

        private async Task LoadMobileCDR()
        {
            var response = await reportService.GetCDRMobileCallReports(CompanyId, fromDate, toDate);
            if (!response.Success)
            {
                dialogHandler.ShowErrors("Load Data", response.Errors);
                return;
            }

            CDRSource = new ObservableCollection<MobileCallReport>(response.Data);
        }

        /// <summary>
        /// Declared async void to fit the event-handler signature, so no caller can await it or see
        /// its exceptions.
        /// </summary>
        public async void rDrpCDRReports_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // The drop-down position is shifted by one before the cast: position 0 becomes enum
            // value 1, and position 3 becomes 4.
            int position = e.Position + 1;
            CDRReportType tmpReportType = (CDRReportType)position;

            // Re-selecting the kind that is already active skips the reload.
            if (tmpReportType == reportType)
                return;

            reportType = tmpReportType;

            await LoadData();
        }

        public override async void Handle(RefreshEvent message)
        {
            // Missing bounds fall back to the current time. The fields are written directly,
            // bypassing the FromDate and ToDate setters, so no property-change notification is
            // raised for them.
            fromDate = message.FromDate ?? DateTime.Now;
            toDate = message.ToDate ?? DateTime.Now;
            await LoadData();
        }
        #endregion Functions
    }
}
