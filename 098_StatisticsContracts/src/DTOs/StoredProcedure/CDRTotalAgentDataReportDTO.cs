/*
 * Flat per-agent row holding the counts of CDRNumberOfCallReportDTO, each an int?, plus DND, pause
 * and average talk times as preformatted strings.
 */
namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class CDRTotalAgentDataReportDTO
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public int? Calls { get; set; }
        public int? CallsIn { get; set; }
        public int? AnsweredIn { get; set; }
        public int? NoAnswerIn { get; set; }
        public int? BusyIn { get; set; }
        public int? CallsOut { get; set; }
        public int? AnsweredOut { get; set; }
        public int? NoAnswerOut { get; set; }
        public int? BusyOut { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// These time values are text, so summing or comparing them means parsing each one first.
        /// </summary>
        public string DndTime { get; set; }
        public string PauseTime { get; set; }
        public string AvgTalkTime { get; set; }
        public string AvgTalkTimeIn { get; set; }
        public string AvgTalkTimeOut { get; set; }
    }
}
