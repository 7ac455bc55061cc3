/*
 * Carries a customer contract with its expenditures, indexing, dates, status, numbers, flags and
 * audit fields. It also holds its order and its list of redeem records.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	using System.Collections.Generic;
	using ContractRating.Contracts.Enums;

	public class CustomerContractDTO {
		public int Id { get; set; }
		public int CompanyId { get; set; }
		public decimal MonthlyExpenditure { get; set; }
		public decimal OperatingExpenditure { get; set; }
		public int Indexing { get; set; }
		public DateTime StartDate { get; set; }
		/// <summary>
		/// EndDate, ExtensionDate, CancellationDate and ExpiredDate are nullable, so each may be
		/// unset. StartDate cannot be null.
		/// </summary>
		public DateTime? EndDate { get; set; }
		public int NotificationDays { get; set; }
		public ContractStatus Status { get; set; }
		public int OrderId { get; set; }
		public int Binding { get; set; }
		public string ContractNumber { get; set; }
		public string AgreementNumber { get; set; }
		public bool FreeSimCards { get; set; }
		public string Note { get; set; }
		public bool OwnsHardwareAtEOL { get; set; }
		public DateTime? ExtensionDate { get; set; }
		public DateTime? CancellationDate { get; set; }
		public DateTime? ExpiredDate { get; set; }
		public bool ShowNegative { get; set; }
		public int? FinancingPartnerId { get; set; }
		public DateTime Created { get; set; }
		public string CreatedUser { get; set; }
		/// <summary>
		/// LastEdit is nullable while Created is not, so a contract that was never edited carries
		/// no last edit time.
		/// </summary>
		public DateTime? LastEdit { get; set; }
		public string LastEditUser { get; set; }
		/// <summary>
		/// Order and ContractRedeems are virtual and left uninitialized, so check them for null
		/// before walking them. OrderDTO.Contract points back here, so code following both links
		/// must stop at one.
		/// </summary>
		public virtual OrderDTO Order { get; set; }
		public virtual List<CustomerContractRedeemDTO> ContractRedeems { get; set; }
	}
}
