namespace jalvano.Leads.DTO
{
	/// <summary>
	/// DTO for filtering a LegacyLead
	/// </summary>
	public class LegacyLeadFilterDTO
	{
		/// <summary>
		/// Gets or sets the PageSize
		/// </summary>
		public int PageSize { get; set; }

		/// <summary>
		/// Gets or sets the PostalCode
		/// </summary>
		public string PostalCode { get; set; }		
	}
}
