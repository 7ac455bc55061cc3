using System;

namespace jalvano.Infosec.DTO
{
	/// <summary>
	/// DTO for transferring data between old UI and new ones
	/// </summary>
	public class InfosecSettingsDto
	{
		/// <summary>
		/// CompanyId
		/// </summary>
		public int CompanyId { get; set; }
		/// <summary>
		/// DataController
		/// </summary>
		public bool IsDataController { get; set; }
		/// <summary>
		/// DataProcessor
		/// </summary>
		public bool IsDataProcessor { get; set; }
		/// <summary>
		/// AgreementType
		/// </summary>
		public InfosecAgreementTypes? AgreementType { get; set; }
		/// <summary>
		/// DataProtectionDate
		/// </summary>
		public DateTime? DataProtectionDate { get; set; }
		/// <summary>
		/// ITRevisionResultSentDate
		/// </summary>
		public DateTime? ITRevisionResultSentDate { get; set; }
		/// <summary>
		/// SupplierAuditDate
		/// </summary>
		public DateTime? SupplierAuditDate { get; set; }
		/// <summary>
		/// UseInfosec
		/// </summary>
		public bool UseInfosec { get; set; }
	}
}
