/*
 * Holds one row of an unanswered-calls queue report as settable properties, with no logic; every
 * field is nullable or a string.
 */
using System;

namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueueUnansweredCallsWithoutFilterReportDTO
    {
        public DateTime? Date { get; set; }
        public decimal? QueueExtension { get; set; }
        public string QueueName { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string WaitTime { get; set; }
    }
}
