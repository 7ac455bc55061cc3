/*
 * Records a company's data-protection roles and review dates. It has no Id or audit fields of its
 * own, so CompanyId is its only key. The three dates are nullable, allowing dates that were never
 * set.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyInfosecSettingDTO
    {
        public int CompanyId { get; set; }
        public bool IsDataController { get; set; }
        public bool IsDataProcessor { get; set; }
        public int? AgreementType { get; set; }
        public DateTime? DataProtectionDate { get; set; }
        public DateTime? ITRevisionResultSentDate { get; set; }
        public DateTime? SupplierAuditDate { get; set; }
    }
}
