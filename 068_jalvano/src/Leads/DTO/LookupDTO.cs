namespace jalvano.Leads.DTO
{
	/// <summary>
	/// DTO for looking up leads in the CompanyLeads - API
	/// </summary>
	public class LookupDTO
	{
		/// <summary>
		/// Gets or sets the CVR
		/// </summary>
		public string CVR { get; set; }

		/// <summary>
		/// Gets or sets the CVR for the production unit
		/// </summary>
		public string CVRP { get; set; }

		/// <summary>
		/// Gets or sets the information about a company have ad protection
		/// </summary>
		public bool HasAdProtection { get; set; }

		/// <summary>
		/// Gets or sets the NumberOfEmployees
		/// </summary>
		public int NumberOfEmployees { get; set; }

		/// <summary>
		/// Gets or sets the DecisionMaker
		/// </summary>
		public string DecisionMaker { get; set; }

		/// <summary>
		/// Gets or sets the CreditRating
		/// </summary>
		public string CreditRating { get; set; }

		/// <summary>
		/// Gets or sets the FoundedYear
		/// </summary>
		public string FoundedYear { get; set; }

		/// <summary>
		/// Gets or sets the Status
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Gets or sets the Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the Address
		/// </summary>
		public string Address { get; set; }

		/// <summary>
		/// Gets or sets the ZipCode
		/// </summary>
		public string ZipCode { get; set; }

		/// <summary>
		/// Gets or sets the City
		/// </summary>
		public string City { get; set; }

		/// <summary>
		/// Gets or sets the Email
		/// </summary>
		public string Email { get; set; }

		/// <summary>
		/// Gets or sets the PhoneNumber
		/// </summary>
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Gets or sets the TradeCode1
		/// </summary>
		public string TradeCode1 { get; set; }

		/// <summary>
		/// Gets or sets the TradeCode2
		/// </summary>
		public string TradeCode2 { get; set; }

		/// <summary>
		/// Gets or sets the TradeCode3
		/// </summary>
		public string TradeCode3 { get; set; }

		/// <summary>
		/// Gets or sets the TradeCode4
		/// </summary>
		public string TradeCode4 { get; set; }

		/// <summary>
		/// Gets or sets the ServiceOperatorName
		/// </summary>
		public string ServiceOperatorName { get; set; }

		/// <summary>
		/// Gets or sets the TradeName
		/// </summary>
		public string TradeName1 { get; set; }
	}
}
