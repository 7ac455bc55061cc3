/*
 * Holds queue figures per agent and date. It has every member of QueueDailyReportDTO, with the
 * same types, plus AgentName, AgentExtension and four total-time strings, so a daily row can be
 * copied into it member by member.
 */
namespace Statistics.Contracts.DTOs
{
    public class QueueReportDTO
    {
        public string AgentName { get; set; }
        public decimal QueueExtension { get; set; }
        public string QueueName { get; set; }
        /// <summary>
        /// A string, while QueueExtension is a decimal.
        /// </summary>
        public string AgentExtension { get; set; }
        public string Date { get; set; }
        public double Calls { get; set; }
        public string AverageCalltime { get; set; }
        public double AnsweredCalls { get; set; }
        public double Abandoned { get; set; }
        public string AverageAbandonedHoldtime { get; set; }
        public string MaxHoldtime { get; set; }
        public string AverageHoldtime { get; set; }
        /// <summary>
        /// Total times are preformatted strings, so combining them means parsing each one first.
        /// </summary>
        public string TotalCallTime { get; set; }
        public string TotalHoldTime { get; set; }
        public string TotalAbandonHoldtime { get; set; }
        public string TotalExitHoldTime { get; set; }
        public double ExitWithKey { get; set; }
        public string AverageExitHoldtime { get; set; }
        public double Exitempty { get; set; }
        public double TimeOut { get; set; }
        public double Transfers { get; set; }
        public double Extracted { get; set; }
        /// <summary>
        /// ServiceLevel and the service-level percentages are doubles, and no range is checked
        /// here.
        /// </summary>
        public double ServiceLevel { get; set; }
        public double CallsOverCustomServiceLevel { get; set; }
        public double CallsOverCustomServiceLevelInPercent { get; set; }
        public double CallsUnderCustomServiceLevel { get; set; }
        public double CallsUnderCustomServiceLevelInPercent { get; set; }
        public int DateSort { get; set; }
        public double Completed { get; set; }
    }
}
