/*
 * Opens a resizable window listing the CDRs of one aggregated group and loads them in the
 * background. Show stores the chosen row and the communication areas, starts LoadCDRs without
 * waiting for it, then opens the window. LoadCDRs fetches the records by company, period and
 * service code, fills in each pool name, rounds the amounts and puts the newest call first.
 * Selection changes refresh the row count text.
 */
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.Services;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using WPFDialogs;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using WpfControls;

namespace CustomerContracts.ViewModels.Dialogs
{
    public class ServiceCodeCDRsViewModel : CommonListViewModel
    {
        private readonly ICDRService cdrService;
        private readonly IDialogHandler dialogHandler;
        private readonly IWindowManager windowManager;
        /// <summary>
        /// Set only by Show. LoadCDRs reads its company, period and service code, so Show must run
        /// first.
        /// </summary>
        private AggregatedGroup aggregatedGroup;
        private StatisticCDR selectedCDR;
        /// <summary>
        /// Lookup list for pool names, filled by Show before loading starts.
        /// </summary>
        private List<CommunicationAreaDTO> communicationAreas;

        private ObservableCollection<StatisticCDR> cdrs = new ObservableCollection<StatisticCDR>();
        private List<StatisticCDR> selectedCDRs = new List<StatisticCDR>();

        public ServiceCodeCDRsViewModel(IConfiguration configuration,
                                        IEventAggregator eventAggregator,
                                        ICDRService cdrService,
                                        IDialogHandler dialogHandler,
                                        IWindowManager windowManager)
            : base(configuration, eventAggregator)
        {
            this.cdrService = cdrService;
            this.dialogHandler = dialogHandler;
            this.windowManager = windowManager;
        }

        public string Title { get; set; }

        /// <summary>
        /// Same-reference assignments are ignored. LoadCDRs always assigns a new collection, so the
        /// grid rebinds after each load.
        /// </summary>
        public ObservableCollection<StatisticCDR> CDRs
        {
            get { return cdrs; }
            set
            {
                if (cdrs == value)
                    return;

                cdrs = value;
                NotifyOfPropertyChange(() => CDRs);
            }
        }

        public StatisticCDR SelectedCDR
        {
            get { return selectedCDR; }
            set
            {
                if (selectedCDR == value)
                    return;

                selectedCDR = value;
                NotifyOfPropertyChange(() => SelectedCDR);
                // Keeps the row count text in step with the current selection.
                SetRowCountText();
            }
        }

        public List<StatisticCDR> SelectedCDRs
        {
            get { return selectedCDRs; }
            set
            {
                if (selectedCDRs == value)
                    return;

                selectedCDRs = value;
                NotifyOfPropertyChange(() => SelectedCDRs);
                SetRowCountText();
            }
        }

        public List<CommunicationAreaDTO> CommunicationAreas
        {
            get => communicationAreas;
            set => communicationAreas = value;
        }


        /// <summary>
        /// Async void, so callers cannot await it. Show opens the window while this call is still
        /// running, and the busy indicator covers that gap.
        /// </summary>
        public async void LoadCDRs()
        {
            try
            {
                ShowBusyIndicator = true;

                var response = await cdrService.GetCDRs(aggregatedGroup.CompanyId, aggregatedGroup.Period, aggregatedGroup.ServiceCodeId);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Get CDRs", response.Errors, null, null);
                    ShowBusyIndicator = false;
                    return;
                }

                response.Data.ForEach(cdr =>
                {
                    // Takes the name of the first area whose Id matches. The pool name is null
                    // when the record has no area id or no area matches: area id 5 with an area of
                    // Id 5 named North gives North.
                    cdr.PoolName = cdr.CommunicationAreaId.HasValue ? CommunicationAreas.Where(x => x.Id == cdr.CommunicationAreaId.Value).FirstOrDefault()?.Name : null;
                    // Math.Round with no mode rounds a midpoint to the even digit, so 1.125
                    // becomes 1.12 and 1.135 becomes 1.14.
                    cdr.InvoiceAmount = Math.Round(cdr.InvoiceAmount, 2);
                    cdr.CoveredInvoiceAmount = Math.Round(cdr.CoveredInvoiceAmount, 2);
                });

                // Newest call first, by UTC call time.
                List<StatisticCDR> orderedList = response.Data.OrderByDescending(x => x.UtcTimeOfCall).ToList();

                CDRs = new ObservableCollection<StatisticCDR>(orderedList);

                ExpandView.SetColumnChooser(false);

                TranslateView?.TranslateNow();
            }
            finally
            {
                // Runs on success, on failure and on exceptions, so the indicator never stays on.
                ShowBusyIndicator = false;
            }
        }

        public System.Windows.Forms.DialogResult Show(AggregatedGroup row, List<CommunicationAreaDTO> areas)
        {
            this.aggregatedGroup = row;
            this.communicationAreas = areas;

            // Not awaited. The records arrive after the window is already open.
            LoadCDRs();

            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = Translations.Translation.GetTranslation("CDRs for") + " " + row.ServiceCode; // Title of new window
            settings.WindowState = WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.CanResizeWithGrip;
            settings.MinWidth = 300;
            settings.MinHeight = 800;
            settings.Width = 450;
            settings.Height = 800;

            BitmapImage imageUri = DialogIcons.GetIcon(DialogImage.BI);

            if (imageUri != null)
                settings.Icon = imageUri; // Taskbar Icon

            windowManager.ShowWindow(this, null, settings);

            // Always OK. ShowWindow does not wait for the window to close, so the user's actions
            // have no effect on this result.
            return System.Windows.Forms.DialogResult.OK;
        }
    }
}
