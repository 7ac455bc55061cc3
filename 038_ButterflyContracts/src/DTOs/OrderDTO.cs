/*
 * Full data shape of an order. It carries company and type references, sales people, status codes,
 * dates, delivery details, leasing and audit fields, and its lines as nested OrderLineDTO objects.
 * It has no behaviour, so callers fill and read its properties directly.
 */
using System;
using System.Collections.Generic;

namespace Butterfly.Contracts.DTOs
{
    public class OrderDTO
    {
        public int Id { get; set; }

        public int CompanyId { get; set; }

        public int? OrderTypeId { get; set; }

        public int? TaskId { get; set; }

        public int? Salesman { get; set; }

        public int? CoSalesman { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// OfferStatus is a plain nullable int. The OfferStatus enum defines 1 and 2, but nothing
        /// in this class restricts the stored value to those.
        /// </summary>
        public int? OfferStatus { get; set; }

        /// <summary>
        /// OrderStatus is a non-nullable int, so an unset order holds 0, which matches
        /// OrderStatus.UNKNOWN.
        /// </summary>
        public int OrderStatus { get; set; }

        /// <summary>
        /// The date fields are nullable, so an order can exist with no order, confirmation or
        /// invoice date.
        /// </summary>
        public DateTime? Orderdate { get; set; }

        public DateTime? OrderConfirmed { get; set; }

        public DateTime? Invoicedate { get; set; }

        public int? InvoiceCompany { get; set; }

        public bool? Leasing { get; set; }

        public string DeliveryCompany { get; set; }

        public string DeliveryAddress { get; set; }

        public string DeliveryPostalCode { get; set; }

        public string DeliveryCounty { get; set; }

        public string DeliveryCountry { get; set; }

        public string DeliveryAtt { get; set; }

        public string DeliveryEmail { get; set; }

        public string InternalNotes { get; set; }

        public bool? LabelPrinted { get; set; }

        public DateTime? PortingDate { get; set; }

        public DateTime? MobilePorting { get; set; }

        public DateTime? ADSL { get; set; }

        public DateTime? Installation { get; set; }

        public int? DepartmentId { get; set; }

        public int? LeasingDuration { get; set; }

        public int? LeadsPersonId { get; set; }

        public decimal? LeadsProvision { get; set; }

        public int? OrderedByUserId { get; set; }

        public string Notes { get; set; }

        public DateTime? Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime? Lastedit { get; set; }

        public string LasteditUser { get; set; }

        /// <summary>
        /// _Salesman and _CoSalesman are separate nullable ints beside Salesman and CoSalesman, and
        /// nothing in this class keeps each pair in step.
        /// </summary>
        public int? _Salesman { get; set; }

        public int? _CoSalesman { get; set; }

        public bool? IsContract { get; set; }

        public DateTime? OfferDate { get; set; }

        /// <summary>
        /// OrderLines is not initialised, so it stays null until a caller assigns a list. Each
        /// line's OrderId is set independently and is not filled from Id here.
        /// </summary>
        public List<OrderLineDTO> OrderLines { get; set; }
    }
}
