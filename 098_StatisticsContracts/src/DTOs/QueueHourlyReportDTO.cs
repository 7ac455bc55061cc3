/*
 * Holds one queue's figures for an hour: an Hour string with an int DateSort, counts as doubles,
 * and both total and average times as preformatted strings. It has no Completed member, unlike
 * QueueDailyReportDTO.
 */
namespace Statistics.Contracts.DTOs
{
    public class QueueHourlyReportDTO
    {
        public decimal QueueExtension { get; set; }
        public string QueueName { get; set; }
        public string Hour { get; set; }
        public int DateSort { get; set; }
        public double Calls { get; set; }
        public double ServiceLevel { get; set; }
        /// <summary>
        /// Total times are strings, so summing them across hours means parsing each one first.
        /// </summary>
        public string TotalCallTime { get; set; }
        public string TotalHoldTime { get; set; }
        public string TotalAbandonHoldtime { get; set; }
        public string TotalExitHoldTime { get; set; }
        /// <summary>
        /// Sits beside Calls and AnsweredCalls, and nothing in the class ties the three together.
        /// </summary>
        public double TotalCallOccur { get; set; }
        public double AnsweredCalls { get; set; }
        public string AverageCalltime { get; set; }
        public string AverageHoldtime { get; set; }
        public string MaxHoldtime { get; set; }
        public string AverageAbandonedHoldtime { get; set; }
        public string AverageExitHoldtime { get; set; }
        public double Abandoned { get; set; }
        public double Exitempty { get; set; }
        public double TimeOut { get; set; }
        public double Transfers { get; set; }
        public double ExitWithKey { get; set; }
        public double Extracted { get; set; }
        /// <summary>
        /// Calls over and under the custom service level, as counts and percentages. No range is
        /// enforced on the percentages, and they are not derived from Calls here.
        /// </summary>
        public double CallsOverCustomServiceLevel { get; set; }
        public double CallsOverCustomServiceLevelInPercent { get; set; }
        public double CallsUnderCustomServiceLevel { get; set; }
        public double CallsUnderCustomServiceLevelInPercent { get; set; }
    }
}
