/*
 * Flat row of per-number call counts split into inbound and outbound, each as answered, no-answer
 * and busy, all as int?.
 */
namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class CDRNumberOfCallReportDTO
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public int? Calls { get; set; }
        /// <summary>
        /// Named CallIn, while CDRTotalAgentDataReportDTO uses CallsIn, so copying by member name
        /// will not pair them.
        /// </summary>
        public int? CallIn { get; set; }
        public int? AnsweredIn { get; set; }
        public int? NoAnswerIn { get; set; }
        public int? BusyIn { get; set; }
        public int? CallsOut { get; set; }
        public int? AnsweredOut { get; set; }
        public int? NoAnswerOut { get; set; }
        public int? BusyOut { get; set; }
        public string Location { get; set; }
    }
}
