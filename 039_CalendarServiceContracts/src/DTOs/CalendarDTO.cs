/*
 * Plain data holder for one calendar's settings: owning company, extension, name, type, connection
 * credentials, reminder options and audit fields.
 */
using System;

namespace CalendarService.Contracts.DTOs
{
    public class CalendarDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        /// <summary>
        /// Held as decimal, unlike the identifiers here, which are int.
        /// </summary>
        public decimal Extension { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string URL { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Nullable, so an unset reminder time stays distinct from zero.
        /// </summary>
        public int? ReminderTime { get; set; }

        public string ReminderExtension { get; set; }
        public string FreeExtension { get; set; }
        public string BusyExtension { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
