/*
 * Pairs the numeric Usage and Inclusion with preformatted strings. Setting a number does not
 * update its text, so each pair must be filled together.
 */
namespace Statistics.Contracts.DTOs
{
    public class MobileUsageLineDTO
    {
        public int ServiceCodeId { get; set; }
        public string Name { get; set; }
        public decimal Usage { get; set; }
        public string UsageFormatted { get; set; }
        public decimal Inclusion { get; set; }
        public string InclusionFormatted { get; set; }
    }
}
