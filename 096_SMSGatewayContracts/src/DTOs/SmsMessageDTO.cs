/*
 * Carries a send request with employee, company, username and operator IDs, and stamps it with a
 * new batch GUID.
 */
using System.Collections.Generic;
using System;

namespace SMSGateway.Contracts.DTOs
{
    public class SmsMessageDTO
    {
        /// <summary>
        /// Each new instance gets a fresh GUID from Guid.NewGuid.
        /// </summary>
        public SmsMessageDTO() => BatchID = Guid.NewGuid();

        public string From { get; set; }
        public IEnumerable<string> To { get; set; }
        public string Message { get; set; }
        public DateTime? ScheduledTime { get; set; }

        public int? EmployeeID { get; set; }
        public int CompanyID { get; set; }
        public string Username { get; set; }
        public int WLOperatorID { get; set; }
        /// <summary>
        /// The private setter lets outside code read the ID but not reassign it after construction.
        /// </summary>
        public Guid BatchID { get; private set; }
    }
}
