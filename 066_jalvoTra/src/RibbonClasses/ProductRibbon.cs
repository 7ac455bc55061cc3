/*
 * Ribbon handler that exports a price list to a file the user picks and imports price files back,
 * both through the customer-contracts service for a fixed operator id. OnCommand routes the
 * trimmed command text to ExportPrices or ImportPrices. Each of these opens a Windows Forms file
 * dialog, calls the service and shows any service errors through the dialog handler. Nothing is
 * refreshed or published after a successful import or export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Services;
using Events;
using Events.Enums;
using WebOrderModel;
using WPFDialogs.Interfaces;
using WPFDialogs.Presentation;

namespace jalvoTra.RibbonClasses
{
    public class ProductRibbon : RibbonClass, IEventAggregatorHandler
    {
        private IEventAggregator eventAggregator = null;
        private ILifetimeScope dIContainer = null;
        private ICustomerContractsService customerContractsService = null;
        IDialogHandler dialogHandler = null;

        /// <summary>
        /// Fields are set directly rather than through the EventAggregator property, so
        /// constructing the ribbon does not subscribe it to the aggregator. Only a later assignment
        /// to the property does that.
        /// </summary>
        public ProductRibbon(IEventAggregator eventAggregator, ILifetimeScope dIContainer, ICustomerContractsService customerContractsService, IDialogHandler dialogHandler) : base()
        {
            this.eventAggregator = eventAggregator;
            this.dIContainer = dIContainer;
            this.customerContractsService = customerContractsService;
            this.dialogHandler = dialogHandler;
        }

        /// <summary>
        /// Runs as async void, so the ribbon's caller does not wait for the export or import to
        /// finish. Matching is case-sensitive after trimming: " ExportPrices " matches, but
        /// "exportprices" falls through and is ignored.
        /// </summary>
        public async override void OnCommand(MyjalvoTraRibbon command)
        {
            if (DisableEvent) return;

            switch (command.Command.Trim())
            {
                case "ExportPrices":
                    await ExportPrices();
                    break;
                case "ImportPrices":
                    await ImportPrices();
                    break;
            }
        }

        public override void OnSelectedRowChanged()
        {
        }

        #region Properties
        public IEventAggregator EventAggregator
        {
            get
            {
                return eventAggregator;
            }
            set
            {
                eventAggregator = value;

                if (eventAggregator != null)
                    eventAggregator.Subscribe(this);
            }
        }
        #endregion

       
        public async System.Threading.Tasks.Task ExportPrices()
        {
            int wlOperatorId = 71;

            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();


            dialog.Filter = "Excel files (*.xlsx)|*.xlsx|CSV files (*.csv)|*.csv";
            dialog.FilterIndex = 0;
            dialog.RestoreDirectory = true;

            dialog.FileName = $"PriceList{wlOperatorId}";

            System.Windows.Forms.DialogResult saveResult = dialog.ShowDialog();
            if (saveResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // The saved format follows the extension of the chosen name, compared
            // case-insensitively. "Prices.CSV" gives CSV, while ".xlsx" or any other extension
            // gives EXCEL.
            var ext = Path.GetExtension(dialog.FileName);
            FileType type = ext.ToLower() == ".csv" ? FileType.CSV : FileType.EXCEL;

            CommonDTO.ResponseDTO<System.IO.MemoryStream> response = await customerContractsService.ExportPrices(wlOperatorId, type);

            // On failure nothing is written to disk, and all service errors are listed under the
            // single key "Export".
            if (!response.Success)
            {
                Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
                errors.Add("Export", response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());

                dialogHandler.ShowErrors(errors);

                return;
            }

            // FileMode.Create overwrites an existing file of the same name. MemoryStream.ToArray
            // copies the whole buffer regardless of the stream's current position.
            using (var file = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {

                byte[] bytes = response.Data.ToArray();
                file.Write(bytes, 0, bytes.Length);
                file.Close();
            }

           
        }

        /// <summary>
        /// Imports each selected file in turn and keeps going after a failure. Errors are collected
        /// keyed by file name so that one dialog lists them all at the end, and a fully successful
        /// import shows nothing.
        /// </summary>
        private async System.Threading.Tasks.Task ImportPrices()
        {
            int wlOperatorId = 71;

            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();


            dialog.Filter = "Excel files (*.xlsx)|*.xlsx|CSV files (*.csv)|*.csv";
            dialog.FilterIndex = 0;
            dialog.RestoreDirectory = true;

            System.Windows.Forms.DialogResult saveResult = dialog.ShowDialog();
            if (saveResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Dictionary<string, List<Error>> errors = new Dictionary<string, List<Error>>();
            foreach (var file in dialog.FileNames)
            {
                CommonDTO.ResponseDTO response = await customerContractsService.ImportPrices(wlOperatorId, file);

                if (!response.Success)
                {
                  
                    errors.Add(Path.GetFileName(file), response.Errors.Select(x => new Error(x.ErrorCode.ToString(), x.Message)).ToList());

                }
            }

            if (errors.Any())
            {
                dialogHandler.ShowErrors(errors);

                return;
            }
        }
    }
}
