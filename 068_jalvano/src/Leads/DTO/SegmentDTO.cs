namespace jalvano.Leads.DTO
{
	/// <summary>
	/// DTO for getting segnment information for a trade
	/// </summary>
	public class SegmentDTO
	{
		/// <summary>
		/// Gets or sets the ServiceOperator
		/// </summary>
		public string ServiceOperator { get; set; }

		/// <summary>
		/// Gets or sets the LeadCount
		/// </summary>
		public int LeadCount { get; set; }

		/// <summary>
		/// Gets or sets the LeadPercent
		/// </summary>
		public decimal LeadPercent { get; set; }

		/// <summary>
		/// Gets or sets the EmployeeAverage
		/// </summary>
		public decimal EmployeeAverage { get; set; }
	}
}
