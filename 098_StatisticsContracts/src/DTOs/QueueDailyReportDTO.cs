/*
 * Holds one queue's figures for a day. Counts are doubles, times such as AverageHoldtime and
 * MaxHoldtime are preformatted strings, and calls over and under the custom service level are
 * given as counts and percentages.
 */
namespace Statistics.Contracts.DTOs
{
    public class QueueDailyReportDTO
    {
        /// <summary>
        /// A decimal, matching QueueDTO.Extension and QueueReportDTO.QueueExtension.
        /// </summary>
        public decimal QueueExtension { get; set; }
        public string QueueName { get; set; }
        /// <summary>
        /// Date is display text, so ordering by it compares characters. DateSort is a separate int
        /// that callers can order by instead.
        /// </summary>
        public string Date { get; set; }
        public double Calls { get; set; }
        public string AverageCalltime { get; set; }
        public double AnsweredCalls { get; set; }
        public double Abandoned { get; set; }
        public string AverageAbandonedHoldtime { get; set; }
        public string MaxHoldtime { get; set; }
        public string AverageHoldtime { get; set; }
        public double ExitWithKey { get; set; }
        public string AverageExitHoldtime { get; set; }
        public double Exitempty { get; set; }
        public double TimeOut { get; set; }
        /// <summary>
        /// A double count here, where QueueAgentReportDTO holds Transfers as a string.
        /// </summary>
        public double Transfers { get; set; }
        public double Extracted { get; set; }
        public double ServiceLevel { get; set; }
        public double CallsOverCustomServiceLevel { get; set; }
        public double CallsOverCustomServiceLevelInPercent { get; set; }
        public double CallsUnderCustomServiceLevel { get; set; }
        public double CallsUnderCustomServiceLevelInPercent { get; set; }
        public int DateSort { get; set; }
        public double Completed { get; set; }
    }
}
