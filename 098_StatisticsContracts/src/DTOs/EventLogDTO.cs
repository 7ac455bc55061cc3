/*
 * Records one event for an extension, with free-text type and data and a timestamp. Extension is a
 * string here.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class EventLogDTO
    {
        public string Extension { get; set; }
        public string EventData { get; set; }
        public DateTime Timestamp { get; set; }
        public string EventType { get; set; }
    }
}
