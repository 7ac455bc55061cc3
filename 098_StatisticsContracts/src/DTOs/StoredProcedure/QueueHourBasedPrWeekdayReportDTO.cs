/*
 * Flat row that holds, for one Hour and queue, a nullable count for each weekday.
 */
namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class QueueHourBasedPrWeekdayReportDTO
    {
        public string Hour { get; set; }
        public int? QueueExtension { get; set; }
        public string QueueName { get; set; }
        /// <summary>
        /// Declared from Sunday to Saturday, the same order as System.DayOfWeek, which numbers
        /// Sunday as 0.
        /// </summary>
        public int? Sunday { get; set; }
        public int? Monday { get; set; }
        public int? Tuesday { get; set; }
        public int? Wednesday { get; set; }
        public int? Thursday { get; set; }
        public int? Friday { get; set; }
        public int? Saturday { get; set; }
    }
}
