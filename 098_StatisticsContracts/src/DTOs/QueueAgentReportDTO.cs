/*
 * Holds one agent's queue figures for a Date string. Counts and percentages are doubles, while
 * AverageCalltime, DND, Pause and Transfers are preformatted strings. QueueAgentByDayReportDTO
 * uses int? for Transfers.
 */
namespace Statistics.Contracts.DTOs
{
    public class QueueAgentReportDTO
    {
        public string Name { get; set; }
        public string QueueExtension { get; set; }
        public string QueueName { get; set; }
        public string Agent { get; set; }
        /// <summary>
        /// As doubles, dividing two counts keeps the fraction: 3 over 4 gives 0.75, where ints
        /// would give 0.
        /// </summary>
        public double Calls { get; set; }
        public double Extracted { get; set; }
        public string AverageCalltime { get; set; }
        public string DND { get; set; }
        public string Pause { get; set; }
        public string Transfers { get; set; }
        public string Date { get; set; }
        public double CallsOverCustomServiceLevel { get; set; }
        public double CallsOverCustomServiceLevelInPercent { get; set; }
        public double CallsUnderCustomServiceLevel { get; set; }
        public double CallsUnderCustomServiceLevelInPercent { get; set; }
    }
}
