/*
 * Declares asynchronous invoice operations: fetching a PDF, listing unpaid invoices, and creating,
 * editing and deleting invoices.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using Economics.Contracts.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicInvoiceClient
    {
        /// <summary>
        /// The PDF comes back as raw bytes, and invoiceSearch defaults to InvoiceSearch.OnlyBooked.
        /// </summary>
        Task<ResponseDTO<byte[]>> GetEconomicInvoicePdf(int wl, int invoiceNumber, InvoiceSearch invoiceSearch = InvoiceSearch.OnlyBooked);
        Task<ResponseDTO<List<EconomicInvoice>>> GetUnpaidInvoice(int wl, int companyId);
        /// <summary>
        /// PostInvoice is the only member here that takes no wl argument.
        /// </summary>
        Task<ResponseDTO<InvoiceDTO>> PostInvoice(InvoiceDTO invoice);
        /// <summary>
        /// For EditInvoice and DeleteInvoice, wl comes after the invoice argument rather than
        /// first.
        /// </summary>
        Task<ResponseDTO<InvoiceDTO>> EditInvoice(InvoiceDTO invoice, int wl);
        Task<ResponseDTO> DeleteInvoice(int invoiceNumber, int wl);
        Task<ResponseDTO<InvoiceDTO>> CreateInvoice(int wl, int companyId, int invoiceNumber);
    }
}
