/*
 * Minimal SMS request with sender, recipients, text and scheduled time. All members are nullable,
 * so each may be absent.
 */
using System.Collections.Generic;
using System;

namespace SMSGateway.Contracts.DTOs
{
    public class SmsDTO
    {
        public string? From { get; set; }
        public IEnumerable<string>? To { get; set; }
        public string? Message { get; set; }
        public DateTime? ScheduledTime { get; set; }
    }
}
