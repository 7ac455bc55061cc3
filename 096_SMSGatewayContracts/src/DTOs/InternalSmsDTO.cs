/*
 * Carries an SMS request like SmsDTO, adding the company, white-label operator ID and username.
 * The sender, recipients, text and username are nullable.
 */
using System.Collections.Generic;
using System;

namespace SMSGateway.Contracts.DTOs
{
    public class InternalSmsDTO
    {
        public string? From { get; set; }
        public IEnumerable<string>? To { get; set; }
        public string? Message { get; set; }
        public DateTime? ScheduledTime { get; set; }
        public int Company { get; set; }
        public int WLOperatorId { get; set; }
        public string? Username { get; set; }
    }
}
