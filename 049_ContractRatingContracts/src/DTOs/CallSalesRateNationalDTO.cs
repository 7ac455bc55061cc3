/*
 * Holds one destination rate in a price list, with a connect rate, a rate and optional include
 * settings.
 */
namespace ContractRating.Contracts.DTOs {
	public class CallSalesRateNationalDTO {
		public int Id { get; set; }

		public int CallSalesRatesPriceListId { get; set; }
		public string Destination { get; set; }
		public decimal ConnectRate { get; set; }
		public decimal Rate { get; set; }
		public int WLOperatorId { get; set; }

		/// <summary>
		/// All four include fields are nullable, so a rate can carry no include settings at all.
		/// </summary>
		public int? Include { get; set; }
		public bool? MultiplyIncludeBySubscriptions { get; set; }
		public int? IncludeSubscriptionProductId { get; set; }
		public int? GroupServiceCodeID { get; set; }
	}
}
