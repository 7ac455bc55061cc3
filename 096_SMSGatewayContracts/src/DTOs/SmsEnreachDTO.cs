/*
 * Has the same four fields as SmsDTO plus an optional BillingInfo string. Every member is nullable
 * and none is set by default.
 */
using System;
using System.Collections.Generic;

namespace SMSGateway.Contracts.DTOs
{
    public class SmsEnreachDTO
    {
        public string? From { get; set; }
        public IEnumerable<string>? To { get; set; }
        public string? Message { get; set; }
        public DateTime? ScheduledTime { get; set; }
        public string? BillingInfo { get; set; }
    }
}
