/*
 * Carries an order with company, status, dates, description, type, contract flag and salesman,
 * plus its order lines and linked contract.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	using System.Collections.Generic;
	
	using Enums;

	public class OrderDTO {
		public int Id { get; set; }
		public int Company { get; set; }
		public OrderStatus OrderStatus { get; set; }
		public DateTime? OrderDate { get; set; }
		public DateTime? OrderConfirmed { get; set; }
		public DateTime? InvoiceDate { get; set; }
		public string Description { get; set; }
		public int? OrderTypeId { get; set; }
		public bool? IsContract { get; set; }
		public int? Salesman { get; set; }

		/// <summary>
		/// OrderLines and Contract are virtual and not initialized here, so either may be null.
		/// </summary>
		public virtual ICollection<OrderLineDTO> OrderLines { get; set; }
		public virtual CustomerContractDTO Contract { get; set; }
	}
}
