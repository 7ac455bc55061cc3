/*
 * Plain data holder tying an email address to a company record, with an optional closing time.
 */
using System;

namespace CalendarService.Contracts.DTOs
{
    public class MobileNumberOtherDTO
    {
        public int Id { get; set; }
        public int MobileNumberOtherId { get; set; }
        public int CompanyId { get; set; }
        public string EmailAddress { get; set; }
        public DateTime? Closed { get; set; }
    }
}
