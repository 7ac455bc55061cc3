/*
 * Represents an order with its company, type, salesman and co-salesman, status, dates, invoice
 * company, delivery details, notes, leasing terms, lead data and OrderLineDTO lines.
 */
using System;
using System.Collections.Generic;

namespace Economics.Contracts.DTOs
{
    public class OrderDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int? OrderTypeId { get; set; }
        public int? Salesman { get; set; }
        public int? CoSalesman { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// OrderStatus is a plain int, so no enum limits its values here.
        /// </summary>
        public int OrderStatus { get; set; }
        public DateTime? OrderDate { get; set; }
        public DateTime? OrderConfirmed { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public int? InvoiceCompanyId { get; set; }
        public string DeliveryCompany { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryPostalCode { get; set; }
        public string DeliveryCounty { get; set; }
        public string DeliveryCountry { get; set; }
        public string DeliveryAtt { get; set; }
        public string DeliveryEmail { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Leasing and LeasingDuration are separately nullable, so nothing in this type ties a
        /// duration to Leasing being true.
        /// </summary>
        public bool? Leasing { get; set; }
        public int? LeasingDuration { get; set; }
        public int? LeadsPersonID { get; set; }
        public decimal? LeadsProvision { get; set; }
        /// <summary>
        /// Lines has no initializer and stays null until assigned.
        /// </summary>
        public List<OrderLineDTO> Lines { get; set; }
    }

}
