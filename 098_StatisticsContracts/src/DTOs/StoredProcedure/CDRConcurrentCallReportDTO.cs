/*
 * Pairs a Date string with a nullable Calls count.
 */
namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class CDRConcurrentCallReportDTO
    {
        public string Date { get; set; }
        public int? Calls { get; set; }
    }
}
