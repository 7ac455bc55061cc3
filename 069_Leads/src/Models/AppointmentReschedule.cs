/*
 * Values the reschedule dialog returns: new start, end and a note.
 */
using System;

namespace Leads.Models
{
    public class AppointmentReschedule
    {
        public string Note { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}
