/*
 * Pairs a number with a nullable count of calls.
 */
namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class CDRInboundCallReportDTO
    {
        public string Number { get; set; }
        public int? Calls { get; set; }
    }
}
