namespace jalvano.Leads.DTO
{
	/// <summary>
	/// DTO for searching a LegacyLead
	/// </summary>
	public class LegacyLeadSearchDTO
	{
		/// <summary>
		/// Gets or sets the CVR
		/// </summary>
		public string CVR { get; set; }

		/// <summary>
		/// Gets or sets the Phiones
		/// </summary>
		public string Phone { get; set; }

		/// <summary>
		/// Gets or sets the Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the StreetName
		/// </summary>
		public string StreetName { get; set; }

		/// <summary>
		/// Gets or sets the PostalCode
		/// </summary>
		public string PostalCode { get; set; }
	}
}
