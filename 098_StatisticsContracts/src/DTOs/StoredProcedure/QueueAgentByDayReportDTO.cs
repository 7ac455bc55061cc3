/*
 * Flat per-agent daily queue row whose counts are int? and whose percentages are double?.
 * QueueAgentReportDTO uses the same names, but with non-null doubles and a string Transfers, so
 * copying across means replacing nulls and converting types.
 */
namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueueAgentByDayReportDTO
    {
        public string Name { get; set; }
        /// <summary>
        /// An int? here, not a string as in QueueAgentReportDTO.
        /// </summary>
        public int? QueueExtension { get; set; }
        public string QueueName { get; set; }
        public string Agent { get; set; }
        public int? Calls { get; set; }
        public int? Extracted { get; set; }
        public string AverageCalltime { get; set; }
        public string DND { get; set; }
        public string Pause { get; set; }
        public int? Transfers { get; set; }
        public string Date { get; set; }
        public int? CallsUnderCustomServiceLevel { get; set; }
        public double? CallsUnderCustomServiceLevelInPercent { get; set; }
        public int? CallsOverCustomServiceLevel { get; set; }
        public double? CallsOverCustomServiceLevelInPercent { get; set; }
    }
}
