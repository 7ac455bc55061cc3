/*
 * Shows a company's usage for one month, summed per service code, and exports that month's call
 * records to a file. LoadData first fetches communication areas and then the aggregated rows for
 * the current period. It sums those rows per ServiceCodeId into AggregatedGroup entries and
 * publishes them through Aggregateds. The period field is shared state: it starts at the first of
 * the current UTC month, is reset by refresh events that carry a FromDate, and is read by both
 * loading and export. Double-clicking a row passes that row and the loaded communication areas to
 * the contract dialog.
 */
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Model;
using CustomerContracts.Services;
using Events;
using Events.Enums;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Translations;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;
using WpfControls;

namespace CustomerContracts.ViewModels
{
    public class AggregatedViewModel : CommonListViewModel
    {
        private readonly IAggregatedService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IContractDialog contractDialog;
        private readonly ICommunicationAreaService communicationAreaService;
        private readonly ICDRService cdrService;

        private AggregatedGroup selectedAggregated;
        private List<Aggregated> aggregatedData = new List<Aggregated>();
        /// <summary>
        /// Snapped to day 1 of the month, so a load or export covers a whole month; for example,
        /// the 17th of a month becomes the 1st of that month.
        /// </summary>
        private DateTime period = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1);
        private ObservableCollection<AggregatedGroup> aggregateds = new ObservableCollection<AggregatedGroup>();
        private List<AggregatedGroup> selectedAggregateds = new List<AggregatedGroup>();
        private List<CommunicationAreaDTO> communicationAreas;
        /// <summary>
        /// Export events in any other format are ignored by Handle(ExportDataEvent).
        /// </summary>
        private List<ExportDataFormat> acceptedFormats = new List<ExportDataFormat>()
        {
            ExportDataFormat.CSV,
            ExportDataFormat.EXCEL
        }; 

        public AggregatedViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IAggregatedService service, IDialogHandler dialogHandler, IContractDialog contractDialog, ICommunicationAreaService communicationAreaService, ICDRService cdrService) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.contractDialog = contractDialog;
            this.communicationAreaService = communicationAreaService;
            this.cdrService = cdrService;
        }
        public ObservableCollection<AggregatedGroup> Aggregateds
        {
            get { return aggregateds; }
            set
            {
                if (aggregateds == value) return;
                aggregateds = value;
                NotifyOfPropertyChange(() => Aggregateds);
            }
        }
        public AggregatedGroup SelectedAggregated
        {
            get { return selectedAggregated; }
            set
            {
                if (selectedAggregated == value) return;
                selectedAggregated = value;
                NotifyOfPropertyChange(() => SelectedAggregated);
            }
        }
        public List<AggregatedGroup> SelectedAggregateds
        {
            get { return selectedAggregateds; }
            set
            {
                if (selectedAggregateds == value)
                {
                    return;
                }

                selectedAggregateds = value;
                NotifyOfPropertyChange(() => SelectedAggregateds);
                // Recomputed here so the row-count text follows the user's selection, not only a
                // reload.
                SetRowCountText();
            }
        }
        /// <summary>
        /// Raises no change notification, and stays null until the first successful area load; the
        /// contract dialog can therefore receive null.
        /// </summary>
        public List<CommunicationAreaDTO> CommunicationAreas
        {
            get { return communicationAreas; }
            set
            {
                communicationAreas = value;
            }
        }
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                // A failed area load only shows errors and does not stop the method; the
                // aggregated load still runs and keeps any previously loaded CommunicationAreas.
                var areaResponse = await communicationAreaService.GetCommunicationAreas(CompanyId);
                if (!areaResponse.Success)
                {
                    //Show error to endUser
                    Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                    errors.Add(Translation.GetTranslation("Get Data"), areaResponse.Errors.Select(x =>
                    {
                        return new Error(x.ErrorCode.ToString(), x.Message);
                    }).ToList());
                    
                    dialogHandler.ShowErrors(errors);
                }
                else
                {
                    CommunicationAreas = areaResponse.Data;
                }

                var response = await service.GetAggregated(CompanyId, period);
                if (!response.Success)
                {
                    // Also reset in finally; it is cleared here before the error dialog is shown.
                    ShowBusyIndicator = false;

                    //Show error to endUser
                    Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                    errors.Add(Translation.GetTranslation("Get Data"), response.Errors.Select(x =>
                    {
                        return new Error(x.ErrorCode.ToString(), x.Message);
                    }).ToList());

                    dialogHandler.ShowErrors(errors);

                    return;
                }

                aggregatedData = response.Data;

                // Each group is non-empty, so FirstOrDefault returns a real row. Descriptive
                // fields such as Unit and PoolId come from the group's first row, and the amounts
                // are summed; two rows for ServiceCodeId 5 with Duration 10 and 20 give one group
                // with Duration 30.
                var grouped = aggregatedData.GroupBy(x => x.ServiceCodeId).ToDictionary(x => x.Key, x => x.ToList());

                List<AggregatedGroup> data = new List<AggregatedGroup>();

                foreach (var group in grouped)
                {
                    data.Add(new AggregatedGroup()
                    {
                        CompanyId = group.Value.FirstOrDefault().CompanyId,
                        Period = group.Value.FirstOrDefault().Period,
                        ServiceCodeId = group.Value.FirstOrDefault().ServiceCodeId,
                        ServiceCode = group.Value.FirstOrDefault().ServiceCode,
                        Duration = group.Value.Sum(x => x.Duration),
                        CoveredDuration = group.Value.Sum(x => x.CoveredDuration),
                        InvoiceAmount = group.Value.Sum(x => x.InvoiceAmount),
                        CoveredInvoiceAmount = group.Value.Sum(x => x.CoveredInvoiceAmount),
                        UnitType = group.Value.FirstOrDefault().UnitType,
                        Unit = group.Value.FirstOrDefault().Unit,
                        IsExpanded = false,
                        PoolId = group.Value.FirstOrDefault().PoolId
                    });
                }

                // The whole collection is replaced rather than edited in place, which raises the
                // Aggregateds change notification for the bound view.
                Aggregateds = new ObservableCollection<AggregatedGroup>(data.OrderBy(x => x.ServiceCodeId).ThenBy(x => x.PoolId.HasValue).ToList());

                SetRowCountText();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// The period is updated before the base handler runs, so anything it triggers sees the new
        /// month; an event without FromDate keeps the current period.
        /// </summary>
        public override void Handle(RefreshEvent message)
        {
            if (message.FromDate.HasValue)
                period = new DateTime(message.FromDate.Value.Year, message.FromDate.Value.Month, 1);

            base.Handle(message);
        }
        public void RowDoubleClick(AggregatedGroup row)
        {
            var dialogResult = contractDialog.ShowCDRs(row, CommunicationAreas);
        }

        /// <summary>
        /// Runs in order: check the format, ask for a target path, request the export from the
        /// service, write the returned bytes, then try to open the file.
        /// </summary>
        public override async void Handle(ExportDataEvent message)
        {
            try
            {
                if (!acceptedFormats.Contains(message.ExportFormat))
                {
                    return;
                }


                // Maps the event's format onto the service's file type; only CSV and EXCEL reach
                // this line.
                FileType type = message.ExportFormat == ExportDataFormat.CSV ? FileType.CSV : FileType.EXCEL;

                SaveFileDialog dialog = new SaveFileDialog();

                if (message.ExportFormat == ExportDataFormat.EXCEL)
                {
                    dialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                }
                else
                {
                    dialog.Filter = "CSV files (*.csv)|*.csv";
                }
                dialog.FilterIndex = 0;
                dialog.RestoreDirectory = true;
                // Only the base name is set; the extension comes from the chosen filter.
                dialog.FileName = "Cdrs";

                var saveResult = dialog.ShowDialog();
                if (saveResult != DialogResult.OK)
                {
                    return;
                }

                // Set only after the user confirms a path, so cancelling the dialog never shows
                // the indicator.
                ShowBusyIndicator = true;

                // The export covers the whole loaded period, not just the selected rows.
                var response = await cdrService.ExportCDRs(CompanyId, period, type);
                if (!response.Success)
                {
                    ShowBusyIndicator = false;

                    Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                    errors.Add("Export", response.Errors.Select(x =>
                    {
                        return new Error(x.ErrorCode.ToString(), x.Message);
                    }).ToList());

                    dialogHandler.ShowErrors(errors);
                    return;
                }

                try
                {
                    // FileMode.Create overwrites an existing file at the chosen path.
                    using (FileStream file = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    {
                        var bytes = response.Data.ToArray();
                        file.Write(bytes, 0, bytes.Length);
                        file.Close();
                    }
                }
                catch (IOException e)
                {
                    Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                    // The exception's HResult becomes the error code shown to the user.
                    errors.Add("Export", new List<Error>() { new Error(e.HResult.ToString(), e.Message) });

                    dialogHandler.ShowErrors(errors);
                    return;
                }

                try
                {
                    // Opens the saved file with its associated application; a failure here is only
                    // written to debug output because the export has already succeeded.
                    Process.Start(dialog.FileName);
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e);
                }

            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
