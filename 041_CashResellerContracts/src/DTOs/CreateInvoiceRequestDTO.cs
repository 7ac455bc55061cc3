/*
 * A request payload naming the operator and period to create an invoice for.
 */
using System;

namespace CashReseller.Contracts.DTOs
{
    public class CreateInvoiceRequestDTO
    {
        public Int32 WLOperatorId { get; set; }
        public DateTime Period { get; set; }
    }
}
