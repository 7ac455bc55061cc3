/*
 * Plain data holder for a company email address tagged with a CalendarEmailType and a TypeId, plus
 * blacklist, closing and audit fields.
 */
using System;
using CalendarService.Contracts.Enums;

namespace CalendarService.Contracts.DTOs
{
    public class CalendarEmailDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// CalendarEmailType starts at 1, so an unset value of 0 matches no named member.
        /// </summary>
        public CalendarEmailType Type { get; set; }
        public int TypeId { get; set; }
        public int Company { get; set; }
        public string EmailAddress { get; set; }
        public bool IsBlacklisted { get; set; }
        public DateTime?Closed { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
