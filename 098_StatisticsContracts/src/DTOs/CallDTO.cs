/*
 * Describes one call with typed fields: both ends as CallNumberDTO objects, a numeric Duration,
 * and enum Status and Direction. CallHistoryDTO holds the same facts as text and nullable times.
 */
using Statistics.Contracts.Enums;
using System;

namespace Statistics.Contracts.DTOs
{
    public class CallDTO
    {
        public int CompanyId { get; set; }
        public CallNumberDTO From { get; set; }
        public CallNumberDTO To { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public long Duration { get; set; }
        public CallStatus Status { get; set; }
        public CallDirection Direction { get; set; }
    }
}
