/*
 * Flat incoming-call row with the number, queue, StartTime, caller and agent. Its call, hold and
 * abandoned-hold times are preformatted strings, and its outcomes are int? values.
 */
using System;

namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueueIncomingCallsReportDTO
    {
        public string Number { get; set; }
        public decimal? QueueExtension { get; set; }
        public string QueueName { get; set; }
        public DateTime? StartTime { get; set; }
        public int? Answered { get; set; }
        public string Calltime { get; set; }
        public string Holdtime { get; set; }
        public int? Abandoned { get; set; }
        public string AbandonedHoldtime { get; set; }
        public int? Timeout { get; set; }
        /// <summary>
        /// Uses singular CallUnder and CallOver names and has no percent members, unlike
        /// QueueIncomingNumbersReportDTO.
        /// </summary>
        public int? CallUnderCustomServiceLevel { get; set; }
        public int? CallOverCustomServiceLevel { get; set; }
        public string Caller { get; set; }
        public string Agent { get; set; }
        public string AgentName { get; set; }
    }
}
