/*
 * Backs the booked-invoice list. LoadData looks up the company's account number, fetches that
 * account's booked invoices for the operator, maps them to presentation rows and replaces the
 * bound collection. A double-clicked row has its PDF downloaded to the user's personal folder and
 * opened. The view pushes the selection into SelectedInvoices, and SetRowCountText reads it
 * together with Invoices. A failed call is shown as an error dialog and stops the operation, and
 * the busy indicator is cleared in finally on every path.
 */
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.Enums;
using EconomicWPF.Presentation;
using Microsoft.Extensions.Configuration;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using EconomicWPF.Layout;
using ApiClients.EconomicAPI;

namespace EconomicWPF.ViewModels
{
    public class EconomicInvoiceListViewModel : CommonListViewModel
    {
        private readonly IEconomicInvoiceClient invoiceClient;
        private readonly IEconomicCustomerClient customerClient;
        private readonly ApiClients.CompanyServiceAPI.ICompanyClient companyClient;
        private readonly IMapper mapper;
        private readonly IDialogHandler dialogHandler;

        /// <summary>
        /// Starts as an empty collection so LoadData can call Clear on it before the first load.
        /// </summary>
        private ObservableCollection<EconomicInvoicePresentation> invoices = new ObservableCollection<EconomicInvoicePresentation>();
        private EconomicInvoicePresentation selectedInvoice;
        /// <summary>
        /// Holds the rows the view reports as selected; SetRowCountText compares its count with
        /// Invoices.
        /// </summary>
        private List<EconomicInvoicePresentation> selectedInvoices = new List<EconomicInvoicePresentation>();
        public EconomicInvoiceListViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            IEconomicInvoiceClient invoiceClient, IEconomicCustomerClient customerClient,
            ApiClients.CompanyServiceAPI.ICompanyClient companyClient, IMapper mapper, IDialogHandler dialogHandler) : base(configuration, eventAggregator)
        {
            this.invoiceClient = invoiceClient;
            this.customerClient = customerClient;
            this.companyClient = companyClient;
            this.mapper = mapper;
            this.dialogHandler = dialogHandler;
        }

        public ObservableCollection<EconomicInvoicePresentation> Invoices
        {
            get => invoices;
            set
            {
                // Assigning the same instance returns early and raises no change notification; the
                // other setters follow the same rule.
                if (invoices == value)
                    return;

                invoices = value;
                NotifyOfPropertyChange(() => Invoices);
            }
        }
        public List<EconomicInvoicePresentation> SelectedInvoices
        {
            get => selectedInvoices;
            set
            {
                if (selectedInvoices == value)
                    return;

                selectedInvoices = value;
                NotifyOfPropertyChange(() => SelectedInvoices);
            }
        }
        public EconomicInvoicePresentation SelectedInvoice
        {
            get => selectedInvoice;
            set
            {
                if (selectedInvoice == value)
                    return;

                selectedInvoice = value;
                NotifyOfPropertyChange(() => SelectedInvoice);
            }
        }

        public override async Task LoadData()
        {
            try
            {
                this.ShowBusyIndicator = true;
                // Old rows and selection are cleared before the calls, so a failed load leaves an
                // empty list rather than stale invoices.
                Invoices.Clear();
                SelectedInvoices.Clear();
                SelectedInvoice = null;

                //get company detail
                var companyDetails = await this.companyClient.GetCompanyDetails(CompanyId);

                // The account number in the company details keys the invoice query, so without
                // them there is nothing to fetch.
                if (!companyDetails.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Invoices"), companyDetails.Errors);
                    return;
                }

                var response = await this.customerClient.GetCustomerInvoice(WloperatorId, companyDetails.Data.AccountNumber, InvoiceSearch.Booked);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Invoices"), response.Errors);
                    return;
                }

                var mappedInvoices = this.mapper.Map<List<EconomicInvoicePresentation>>(response.Data);

                // A new collection is assigned instead of filling the old one, so one change
                // notification for Invoices is raised; the row count is refreshed afterwards
                // because it reads Invoices.Count.
                Invoices = new ObservableCollection<EconomicInvoicePresentation>(mappedInvoices);
                SetRowCountText();
            }
            finally
            {
                this.ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Returns void, so callers can neither await it nor catch its exceptions; the finally
        /// still clears the busy indicator.
        /// </summary>
        public async void RowDoubleClick(EconomicInvoicePresentation invoice)
        {
            try
            {
                this.ShowBusyIndicator = true;

                // The name comes from the invoice number, so invoice 1042 gives Inv1042.pdf in the
                // user's personal folder, and opening the same invoice again reuses that path.
                var Filename = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Inv" + invoice.InvoiceNumber.ToString() + ".pdf";

                var response = await this.invoiceClient.GetEconomicInvoicePdf(WloperatorId, invoice.InvoiceNumber, InvoiceSearch.Booked);

                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Get invoice"), response.Errors);
                    return;
                }

                var byteData = response.Data;
                // FileMode.Create truncates an existing file of that name, so the newest download
                // replaces the old one.
                FileStream oFileStream = new FileStream(Filename, FileMode.Create);
                oFileStream.Write(byteData, 0, byteData.Length);
                oFileStream.Close();
                // The file is opened only after the stream is closed, so all bytes have been
                // written.
                Process.Start(Filename);
            }
            finally
            {
                this.ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// With a selection the text shows selected over total, e.g. "Total: 3/20" for 3 of 20
        /// rows; without one it is just "Total: 20", with the word taken from Translation.
        /// </summary>
        public override void SetRowCountText()
        {
            if (SelectedInvoices.Any())
            {
                RowCountText = $"{Translation.GetTranslation("Total")}: {SelectedInvoices.Count}/{Invoices.Count}";
            }
            else
            {
                RowCountText = $"{Translation.GetTranslation("Total")}: {Invoices.Count}";
            }
        }
    }
}
