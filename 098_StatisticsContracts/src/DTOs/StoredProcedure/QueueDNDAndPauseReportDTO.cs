/*
 * Flat row of an extension's DND and Pause values between a nullable start and end. DNDTimeDTO has
 * the same members, with a long Extension and non-null times.
 */
using System;

namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueueDNDAndPauseReportDTO
    {
        public string Extension { get; set; }
        public string Name { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string DND { get; set; }
        public string Pause { get; set; }
    }
}
