/*
 * Describes a SIP extension held by a company, with an optional employee and an optional close
 * date.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    using System;

    public class SIPExtensionDTO
    {
        public int Id { get; set; }
        public int SIPExtensionId { get; set; }
        public decimal Extension { get; set; }
        public int CompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? CloseDate { get; set; }
    }
}
