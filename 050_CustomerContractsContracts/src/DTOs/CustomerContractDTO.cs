/*
 * Carries one customer contract: its company and order keys, money amounts, dates, status and
 * type, numbers, flags, audit fields, and optionally loaded order, company, redeem and relation
 * records.
 */
using System;
using System.Collections.Generic;
using CustomerContracts.Contracts.Enums;

namespace CustomerContracts.Contracts.DTOs
{
    public class CustomerContractDTO
    {
		public virtual int Id { get; set; }
		public virtual int CompanyId { get; set; }
        public virtual decimal MonthlyExpenditure { get; set; }
        public virtual decimal OperatingExpenditure { get; set; }
        public virtual DateTime StartDate { get; set; }
        /// <summary>
        /// EndDate and the extension, cancellation and expired dates are nullable, while StartDate
        /// and Created are required values.
        /// </summary>
        public virtual DateTime? EndDate { get; set; }
        public virtual int NotificationDays { get; set; }
        /// <summary>
        /// ContractStatus has Temporary as 0, Active as 1 and Closed as 2, so a newly constructed
        /// DTO reads as Temporary until Status is set.
        /// </summary>
        public virtual ContractStatus Status { get; set; }
        public virtual int OrderId { get; set; }
        public virtual int Binding { get; set; }
        public virtual string ContractNumber { get; set; }
        public virtual string AgreementNumber { get; set; }
        public virtual bool FreeSimCards { get; set; }
        public virtual string Note { get; set; }
        public virtual bool OwnsHardwareAtEOL { get; set; }
        public virtual DateTime? ExtensionDate { get; set; }
        public virtual DateTime? CancellationDate { get; set; }
        public virtual DateTime? ExpiredDate { get; set; }
        public virtual bool ShowNegative { get; set; }
        /// <summary>
        /// FinancingPartnerId is nullable, so a contract can have no financing partner;
        /// FinacingRate below is a plain decimal and defaults to 0.
        /// </summary>
        public virtual int? FinancingPartnerId { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual string CreatedUser { get; set; }
        public virtual DateTime? LastEdit { get; set; }
        public virtual string LastEditUser { get; set; }
        public virtual OrderDTO Order { get; set; }
        public virtual CompanyDTO Company { get; set; }
        public virtual List<CustomerContractRedeemDTO> ContractRedeems { get; set; }
        public virtual ContractType Type { get; set; }
        public virtual decimal FinacingRate { get; set; }
        public virtual int Indexing { get; set; }
        public virtual List<CustomerContractRelationDTO> ContractRelations { get; set; }
	}
}
