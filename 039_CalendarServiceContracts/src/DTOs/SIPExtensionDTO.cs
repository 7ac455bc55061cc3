/*
 * Plain data holder tying a SIP extension record and email address to a company, with an optional
 * closing time.
 */
using System;

namespace CalendarService.Contracts.DTOs
{
    public class SIPExtensionDTO
    {
        public int Id { get; set; }
        public int SIPExtensionId { get; set; }
        public int CompanyId { get; set; }
        public string EmailAddress { get; set; }
        public DateTime? Closed { get; set; }
    }
}
