/*
 * Carries an order with its integer company key, status, optional dates, a description, an
 * optional type and its lines.
 */
using System;
using System.Collections.Generic;
using CustomerContracts.Contracts.Enums;

namespace CustomerContracts.Contracts.DTOs
{
    public class OrderDTO
    {
        public virtual int Id { get; set; }
        public virtual int Company { get; set; }
        public virtual OrderStatus OrderStatus { get; set; }
        public virtual DateTime? OrderDate { get; set; }
        public virtual DateTime? OrderConfirmed { get; set; }
        public virtual DateTime? InvoiceDate { get; set; }
        public virtual string Description { get; set; }
        public virtual int? OrderTypeId { get; set; }
        /// <summary>
        /// IsContract is the only property here that is not virtual, and being a nullable bool it
        /// can be true, false or unset.
        /// </summary>
        public bool? IsContract { get; set; }
        public virtual OrderTypeDTO OrderType { get; set; }
        public virtual List<OrderLineDTO> OrderLines { get; set; }

    }
}
