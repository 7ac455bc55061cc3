/*
 * Holds one overflow rule for a queue: a time window set by hour, minute and day bounds, a limit,
 * and a flag for ejecting on overflow. It also carries audit fields for creation and last edit.
 */
using System;

namespace QueueService.Contracts.DTOs
{
    public class QueueOverflowRuleDTO
    {
        public int ID { get; set; }
        public int Company { get; set; }
        public int QueueID { get; set; }
        public int FromHour { get; set; }
        public int FromMinute { get; set; }
        public int ToHour { get; set; }
        public int ToMinute { get; set; }
        /// <summary>
        /// Days are strings, unlike the integer hour and minute bounds.
        /// </summary>
        public string FromDay { get; set; }
        public string ToDay { get; set; }
        public int Limit { get; set; }
        public bool EjectOnOverflow { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
