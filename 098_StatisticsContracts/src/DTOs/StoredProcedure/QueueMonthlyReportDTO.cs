/*
 * Flat monthly queue row: a Date string with an int? DateSort, int? counts, decimal? service level
 * and percentages, and times as preformatted strings.
 */
namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueueMonthlyReportDTO
    {
        /// <summary>
        /// QueuePeriodReportDTO has exactly these members, except that its Date is a DateTime?.
        /// Here Date is text, so ordering by it compares characters, while DateSort is numeric.
        /// </summary>
        public string Date { get; set; }
        public int? DateSort { get; set; }
        public decimal? QueueExtension { get; set; }
        public string QueueName { get; set; }
        public int? Calls { get; set; }
        /// <summary>
        /// A decimal? here, but a double in QueueDailyReportDTO, so copying between them needs a
        /// conversion and a null check.
        /// </summary>
        public decimal? ServiceLevel { get; set; }
        public int? AnsweredCalls { get; set; }
        public string AverageCalltime { get; set; }
        public string AverageHoldtime { get; set; }
        public string MaxHoldtime { get; set; }
        public string AverageAbandonedHoldtime { get; set; }
        public string AverageExitHoldtime { get; set; }
        public int? Abandoned { get; set; }
        public int? Exitempty { get; set; }
        public int? TimeOut { get; set; }
        public int? Transfers { get; set; }
        public int? ExitWithKey { get; set; }
        public int? Extracted { get; set; }
        public int? CallsUnderCustomServiceLevel { get; set; }
        public decimal? CallsUnderCustomServiceLevelInPercent { get; set; }
        public int? CallsOverCustomServiceLevel { get; set; }
        public decimal? CallsOverCustomServiceLevelInPercent { get; set; }
    }
}
