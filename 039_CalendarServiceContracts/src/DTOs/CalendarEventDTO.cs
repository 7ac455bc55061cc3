/*
 * Plain data holder for one calendar event: owner, times, title, body, status, external and UID
 * identifiers, a stored hash and an optional tombstone.
 */
using System;

namespace CalendarService.Contracts.DTOs
{
    public class CalendarEventDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public string Email { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Title { get; set; }
        public string BodyText { get; set; }
        public string EventStatus { get; set; }
        public string ExternalId { get; set; }
        public DateTime Created { get; set; }
        public int HashCode { get; set; }
        public string UID { get; set; }
        /// <summary>
        /// Nullable; null means no tombstone time is set.
        /// </summary>
        public DateTime? Tombstone { get; set; }
    }
}
