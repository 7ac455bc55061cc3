/*
 * Plain data holder pairing a company and email address with a nullable last-update time.
 */
using System;

namespace CalendarService.Contracts.DTOs
{
    public class CalendarEventChangeDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string EmailAddress { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
