/*
 * Flat queue row for one period entry, with the same members as QueueMonthlyReportDTO except that
 * Date is a DateTime? rather than text.
 */
using System;

namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueuePeriodReportDTO
    {
        /// <summary>
        /// Nullable, so a missing date stays null instead of becoming DateTime.MinValue. Check
        /// HasValue before formatting.
        /// </summary>
        public DateTime? Date { get; set; }
        public int? DateSort { get; set; }
        public decimal? QueueExtension { get; set; }
        public string QueueName { get; set; }
        public int? Calls { get; set; }
        /// <summary>
        /// ServiceLevel and both percentages are decimal?, while the counts are int?, so a ratio of
        /// two counts must be cast first: 3 over 4 in int? arithmetic gives 0.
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
