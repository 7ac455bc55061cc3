using System;

namespace jalvano.Infosec.DTO
{	
	/// <summary>
	/// DTO for updating dataprotectiondate for company
	/// </summary>
	public class DataProtectionDateDto
	{
		/// <summary>
		/// CompanyId
		/// </summary>
		public int CompanyId { get; set; }
		/// <summary>
		/// DataProtectionDate
		/// </summary>
		public DateTime DataProtectionDate { get; set; }
	}
}
