/*
 * Flattened view of an order in which company, type, sales people, statuses and invoice company
 * are strings rather than the numeric ids and codes held by OrderDTO, alongside the key dates.
 */
using System;

namespace Butterfly.Contracts.DTOs
{
    public class OrderOverviewDTO
    {
        public int Id { get; set; }

        public string Company { get; set; }

        public string OrderType { get; set; }

        public string Salesman { get; set; }

        public string CoSalesman { get; set; }

        public string Description { get; set; }

        public string OfferStatus { get; set; }

        public string OrderStatus { get; set; }

        public DateTime? OrderDate { get; set; }

        public DateTime? OrderConfirmed { get; set; }

        public DateTime? InvoiceDate { get; set; }

        public string InvoiceCompany { get; set; }
    }
}
