/*
 * Read-only wrapper over one invoice line DTO that turns its nullable numbers into zero and its
 * nullable Manually flag into false.
 */
using ContractRating.Contracts.DTOs;

namespace CustomerContracts.Model
{
    public class InvoiceLine
    {
        private readonly InvoiceLineDTO invoiceDto;

        /// <summary>
        /// Leaves invoiceDto null, so the properties need a DTO from the other constructor before
        /// they are read.
        /// </summary>
        public InvoiceLine() { }
        public InvoiceLine(InvoiceLineDTO invoiceDto)
        {
            this.invoiceDto = invoiceDto;
        }
        public int SortKey => invoiceDto.SortKey;

        public string Description => invoiceDto.Description;

        public string ProductNumber => invoiceDto.ProductNumber;

        public decimal Quantity => invoiceDto.Quantity ?? 0.0M;

        public decimal Decimal => invoiceDto.UnitPrice ?? 0.0M;

        public decimal Discount => invoiceDto.Discount ?? 0.0M;

        public decimal TotalPrice => invoiceDto.TotalPrice ?? 0.0M;

        public bool AddedManually => invoiceDto.Manually ?? false;
    }
}
