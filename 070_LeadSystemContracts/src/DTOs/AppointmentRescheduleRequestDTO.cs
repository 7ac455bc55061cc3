using System;

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// Request payload for moving an appointment to a new time, with a note on why.
    /// </summary>
    public class AppointmentRescheduleRequestDTO
    {
        public int AppointmentId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Note { get; set; }
    }
}
