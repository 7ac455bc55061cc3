/*
 * Carries an order with its delivery address, status, edit stamps and the order lines and delivery
 * notes under it.
 */
using System;
using System.Collections.Generic;
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class OrderDTO
    {
        /// <summary>
        /// Both child lists start empty, so callers can add to them at once; each DeliveryNoteDTO
        /// added still has null Lines and Details.
        /// </summary>
        public OrderDTO()
        {
            OrderLines         = new System.Collections.Generic.List<OrderLineDTO>();
            DeliveryNotes      = new List<DeliveryNoteDTO>();
        }

        public int ID { get; set; }
        public DateTime? Approved { get; set; }
        public string Description { get; set; }
        public string DeliveryCompany { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryPostalCode { get; set; }
        public string DeliveryCounty { get; set; }
        public string DeliveryCountry { get; set; }
        public string Company { get; set; }
        public int CompanyId { get; set; }
        public int? Salesman { get; set; }
        public int WlOperatorID { get; set; }
        /// <summary>
        /// Holds 0, which names no OrderStatus member, until set to Open or Closed.
        /// </summary>
        public OrderStatus OrderStatus { get; set; }
        public DateTime? LastPackagedDate { get; set; }
        public DateTime? Closed { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        /// <summary>
        /// Nullable reference to another order's ID; null when none is set.
        /// </summary>
        public int? CreditOrderReferenceID { get; set; }

        public List<OrderLineDTO> OrderLines { get; set; }
        public List<DeliveryNoteDTO> DeliveryNotes { get; set; }
    }
}
