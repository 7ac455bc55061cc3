/*
 * Starts invoicing for an operator and period by packing both values into a request object and
 * handing it to the invoice repository, returning its response unchanged.
 */
using CommonDTO;
using CashReseller.Contracts.DTOs;
using Reseller.Repositories;
using System;
using System.Threading.Tasks;

namespace Reseller.Services
{
    public class InvoiceService : IInvoiceService
    {
        private readonly IInvoiceRepository invoiceRepository;

        public InvoiceService(IInvoiceRepository invoiceRepository)
        {
            this.invoiceRepository = invoiceRepository;
        }

        public async Task<ResponseDTO> InvoiceCompany(int wlOperatorId, DateTime period)
        {
            // The repository takes a single request object rather than separate arguments.
            var request = new CreateInvoiceRequestDTO
            {
                Period = period,
                WLOperatorId = wlOperatorId
            };
            return await invoiceRepository.InvoiceCompany(request);
        }
    }
}
