/*
 * Holds a company's marketing and sales details, such as rejection date, contact method and trade
 * code. CVR is a nullable int, so it cannot keep leading zeros. NeverReshow is a plain bool and
 * reads false when unset.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyMarketingInfoDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public DateTime? RejectionDate { get; set; }
        public bool NeverReshow { get; set; }
        public string OriginalContactMethod { get; set; }
        public string ReasonToSwitchProvider { get; set; }
        public int? LookupSubjectID { get; set; }
        public string TradeCode { get; set; }
        public int? CVR { get; set; }
        public bool? IsOutboundCustomer { get; set; }
    }
}
