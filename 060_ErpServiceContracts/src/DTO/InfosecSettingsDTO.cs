/*
 * Gathers a company's information security settings: controller and processor flags, an optional
 * agreement type, three optional dates and a UseInfosec switch. The nullable fields keep an unset
 * value distinct from a default one.
 */
using ErpService.Contracts.Enums;
using System;

namespace ErpService.Contracts.DTO
{
    public class InfosecSettingsDTO
    {
        public int CompanyId { get; set; }

        public bool IsDataController { get; set; }

        public bool IsDataProcessor { get; set; }

        public InfosecAgreementTypes? AgreementType { get; set; }

        public DateTime? DataProtectionDate { get; set; }

        public DateTime? ITRevisionResultSentDate { get; set; }

        public DateTime? SupplierAuditDate { get; set; }

        public bool UseInfosec { get; set; }
    }
}
