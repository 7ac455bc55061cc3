/*
 * Represents one SMS record: sender, recipient and text, scheduled and sent times, delivery
 * status, processed flag and error. It also holds three pricing rates and an optional batch GUID
 * with message identifiers.
 */
using System;

namespace SMSGateway.Contracts.DTOs
{
    public class SMSBatchDTO
    {
        public int ID { get; set; }
        /// <summary>
        /// Defaults to the current UTC time when the object is constructed. It stays nullable, so
        /// callers can still clear it.
        /// </summary>
        public DateTime? Created { get; set; } = DateTime.UtcNow;
        public int Company { get; set; }
        public string Username { get; set; }
        public string From { get; set; }
        /// <summary>
        /// To is a single string here, unlike the recipient lists in SmsDTO.
        /// </summary>
        public string To { get; set; }
        public string Message { get; set; }
        public DateTime? ScheduleTime { get; set; }
        public DateTime? SentTime { get; set; }
        public string DeliveryStatus { get; set; }
        public bool Processed { get; set; }
        public string Error { get; set; }
        public decimal? WlCostPrice { get; set; }
        public decimal? CostRate { get; set; }
        public decimal? SalesRate { get; set; }
        public string SysazaSmsID { get; set; }
        public Guid? BatchID { get; set; }
        public int? MessageQuantity { get; set; }
        public bool? UseLMSender { get; set; }
        public string LMMessageID { get; set; }
        public int? DestinationType { get; set; }
    }
}
