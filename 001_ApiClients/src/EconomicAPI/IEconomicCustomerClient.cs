/*
 * Declares asynchronous reads and writes for customers and their contacts, each keyed by wl and
 * returning its model wrapped in a ResponseDTO.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using Economics.Contracts.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicCustomerClient
    {
        Task<ResponseDTO<EconomicCustomer>> GetCustomer(int wl, int customerNumber);
        Task<ResponseDTO<List<EconomicCustomerContact>>> GetCustomerContacts(int wl, int customerNumber);
        /// <summary>
        /// When invoiceSearch is omitted, callers get InvoiceSearch.OnlyBooked.
        /// </summary>
        Task<ResponseDTO<List<EconomicInvoice>>> GetCustomerInvoice(int wl, int customerNumber, InvoiceSearch invoiceSearch = InvoiceSearch.OnlyBooked);
        Task<ResponseDTO<EconomicCustomer>> EditeCustomer(int wl, EconomicCustomer customer);
        /// <summary>
        /// EditeCustomer and PostCustomer both take and return a whole EconomicCustomer.
        /// </summary>
        Task<ResponseDTO<EconomicCustomer>> PostCustomer(int wl, EconomicCustomer customer);
        /// <summary>
        /// The contact goes under customerNumber, which is passed separately from the contact
        /// object.
        /// </summary>
        Task<ResponseDTO<EconomicCustomerContact>> PostCustomerContacts(int wl, int customerNumber, EconomicCustomerContact customerContact);
    }
}
