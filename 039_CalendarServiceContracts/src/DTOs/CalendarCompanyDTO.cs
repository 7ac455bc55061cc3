/*
 * Plain data holder for one calendar company record: identifiers, a calendar type, connection
 * settings and audit fields, with no behavior of its own.
 */
using System;
using CalendarService.Contracts.Enums;

namespace CalendarService.Contracts.DTOs
{
    public class CalendarCompanyDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }

        public int WLOperatorId { get; set; }
        /// <summary>
        /// Defaults to NoCalendar, the enum's zero member, when left unset.
        /// </summary>
        public CalendarType CalendarType { get; set; }
        public DateTime? LastUpdate{ get; set; }
        public string ServerURL { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string TenantId { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
