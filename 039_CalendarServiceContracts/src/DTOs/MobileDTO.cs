/*
 * Plain data holder for a company mobile record with a user email, an email address and an
 * optional closing time.
 */
using System;

namespace CalendarService.Contracts.DTOs
{
    public class MobileDTO
    {
        public int Id { get; set; }
        public int MobileId { get; set; }
        public int CompanyId { get; set; }
        public string UserEmail { get; set; }
        public string EmailAddress { get; set; }
        public DateTime? Closed { get; set; }
    }
}
