namespace ContractRating.Contracts.DTOs {
	/// <summary>
	/// A customer company and the price lists used to rate its calls.
	/// </summary>
	public class CompanyDTO {
		public int Id { get; set; }
		public int WLOperatorId { get; set; }
		public int? CompanyGroupId { get; set; }
		public string Name { get; set; }
		public int? SalesPersonID { get; set; }
		/// <summary>
		/// Account number, kept apart from Id.
		/// </summary>
		public int AccountNumber { get; set; }

		/// <summary>
		/// PRICE LIST FIXNET
		/// </summary>
		public int? CallRatesNationalPriceListId { get; set; }

		/// <summary>
		/// PRICE LIST MOBILE
		/// </summary>
		public int? CallSalesRatesInternationalPriceListId { get; set; }
	}
}
