/*
 * Holds one security log entry: event type text and timestamp.
 */
using System;

namespace jalvoTra.Voicemail
{
    public class SecurityLogDTO
    {
        public string EventType { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
