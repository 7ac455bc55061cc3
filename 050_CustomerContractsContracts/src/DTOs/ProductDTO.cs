/*
 * Carries a product with one-off and monthly sale and cost amounts, its group, an optional parent
 * and obsolete flag, and lists of prices, service code links and communication areas.
 */
using System;
using System.Collections.Generic;

namespace CustomerContracts.Contracts.DTOs
{
	public class ProductDTO
	{
		public virtual int Id { get; set; }
		public virtual int WLOperatorId { get; set; }
		public virtual string Name { get; set; }
		public virtual decimal Price { get; set; }
		public virtual decimal MonthlyFee { get; set; }
		public virtual decimal CostPrice { get; set; }
		public virtual decimal MonthlyCost { get; set; }
		public virtual string Description { get; set; }
		public virtual int ProductGroupID { get; set; }
		public virtual int? ParentProductId { get; set; }
		/// <summary>
		/// Obsolete is a nullable bool, so it can be unset as well as true or false.
		/// </summary>
		public virtual bool? Obsolete { get; set; }
		public virtual ProductGroupDTO ProductGroup { get; set; }
		public virtual List<ProductPriceDTO> Prices { get; set; }
		public virtual List<ProductServiceCodeDTO> ProductServiceCodes { get; set; }
		public virtual List<CommunicationAreaDTO> CommunicationAreas { get; set; }

	}
}
