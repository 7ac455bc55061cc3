/*
 * Stores a call history row whose Starttime and Endtime are nullable and whose Duration and Status
 * are strings, so turning it into a CallDTO needs null checks and parsing.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class CallHistoryDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string From { get; set; }
        public string FromSubscriber { get; set; }
        public string To { get; set; }
        public string ToSubscriber { get; set; }
        public DateTime? Starttime { get; set; }
        public DateTime? Endtime { get; set; }
        public string Duration { get; set; }
        public string Status { get; set; }
        public int BillSec { get; set; }
    }
}
