/*
 * Records one webhook call for a call event: the extension, channel, direction, state and numbers,
 * the user email, and the request's success, status code and error.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class WebhookCallDTO
    {
        /// <summary>
        /// A long, whereas the other DTOs use int ids.
        /// </summary>
        public long Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string Extension { get; set; }
        public string Type { get; set; }
        public string ChannelId { get; set; }
        public string Direction { get; set; }
        public string State { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string ExternalNumber { get; set; }
        public string UserEmail { get; set; }
        public bool RequestSuccess { get; set; }
        public int RequestStatusCode { get; set; }
        public string RequestError { get; set; }
        public DateTime Sent { get; set; }
        public DateTime Received { get; set; }
        /// <summary>
        /// Nullable, while Sent and Received are always set.
        /// </summary>
        public DateTime? EventSentTime { get; set; }
    }
}
