/*
 * Links a subscription addon to a period and operator, with an optional discount rate and an
 * optional mobile id.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	
	public class MobileSubscriptionAddonDTO {
		public int Id { get; set; }
		public DateTime Period { get; set; }
		public int WLOperatorId { get; set; }
		public int SubscriptionAddonId { get; set; }
		public decimal? DiscountRate { get; set; }
		public int? MobileId { get; set; }
	}
}
