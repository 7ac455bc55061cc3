/*
 * Holds one row of a weekday queue report as settable properties, with no logic or validation.
 * Every count and number is nullable, so a missing value stays null rather than zero.
 */
using Statistics.Contracts.Enums;

namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueueWeekdayReportDTO
    {
        /// <summary>
        /// Date is a string, so DateSort is the only integer field here to order rows by.
        /// </summary>
        public string Date { get; set; }
        public int? DateSort { get; set; }
        public decimal? QueueExtension { get; set; }
        public string QueueName { get; set; }
        public int? Calls { get; set; }
        public decimal? ServiceLevel { get; set; }
        public int? AnsweredCalls { get; set; }
        /// <summary>
        /// The time fields are strings, not TimeSpan, so they must be parsed before any arithmetic.
        /// </summary>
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
        /// <summary>
        /// Each custom-service-level count has a decimal percentage beside it.
        /// </summary>
        public decimal? CallsUnderCustomServiceLevelInPercent { get; set; }
        public int? CallsOverCustomServiceLevel { get; set; }
        public decimal? CallsOverCustomServiceLevelInPercent { get; set; }
    }
}
