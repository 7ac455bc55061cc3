/*
 * Holds an extension's DND and Pause values over a time span. QueueDNDAndPauseReportDTO has the
 * same members, but with a string Extension and nullable times.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class DNDTimeDTO
    {
        public long Extension { get; set; }
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string DND { get; set; }
        public string Pause { get; set; }
    }
}
