/*
 * Flat row for an unanswered queue call: a nullable Date, the queue, a Number and Name, and the
 * wait time as a preformatted string.
 */
using System;

namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueueUnansweredCallsReportDTO
    {
        public DateTime? Date { get; set; }
        public decimal? QueueExtension { get; set; }
        public string QueueName { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string WaitTime { get; set; }
    }
}
