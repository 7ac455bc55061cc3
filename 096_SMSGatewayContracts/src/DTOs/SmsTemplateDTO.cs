/*
 * Requests a templated message with sender, a single recipient string, operator, username and
 * optional schedule. A DocumentTemplate value selects the template.
 */
using SMSGateway.Contracts.Enums;
using System;

namespace SMSGateway.Contracts.DTOs
{
    public class SmsTemplateDTO
    {
        public string From { get; set; }
        public string To { get; set; }
        public int WLOperatorId { get; set; }
        public string Username { get; set; }
        public DateTime? ScheduledTime { get; set; }
        public DocumentTemplate DocumentTemplateId { get; set; }
    }
}
