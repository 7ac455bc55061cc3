/*
 * Flat row of per-number call counts and average call times, inbound and outbound. Counts are int?
 * and the averages are preformatted strings, so nulls must be handled before arithmetic.
 */
namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class CDRCallDurationReportDTO
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public int? Calls { get; set; }
        public int? CallsIn { get; set; }
        public string AverageCallTimeIn { get; set; }
        public int? CallsOut { get; set; }
        public string AverageCallTimeOut { get; set; }
        public string Location { get; set; }
    }
}
