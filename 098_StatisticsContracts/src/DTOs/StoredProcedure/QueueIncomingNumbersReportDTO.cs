/*
 * Flat per-number queue row with int? counts, preformatted time strings including TotalCalltime,
 * and service-level counts with double? percentages. Every numeric member can be null.
 */
namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueueIncomingNumbersReportDTO
    {
        public string Number { get; set; }
        public decimal? QueueExtension { get; set; }
        public string QueueName { get; set; }
        public int? Calls { get; set; }
        public int? AnsweredCalls { get; set; }
        public string AverageCalltime { get; set; }
        public string AverageHoldtime { get; set; }
        public string MaxHoldtime { get; set; }
        public int? Abandoned { get; set; }
        public string AverageAbandonedHoldtime { get; set; }
        public int? TimeOut { get; set; }
        public string TotalCalltime { get; set; }
        public int? CallsUnderCustomServiceLevel { get; set; }
        /// <summary>
        /// A double? here, while QueueMonthlyReportDTO and QueuePeriodReportDTO hold these
        /// percentages as decimal?, so moving values between them needs a conversion.
        /// </summary>
        public double? CallsUnderCustomServiceLevelInPercent { get; set; }
        public int? CallsOverCustomServiceLevel { get; set; }
        public double? CallsOverCustomServiceLevelInPercent { get; set; }
        public string Name { get; set; }
    }
}
