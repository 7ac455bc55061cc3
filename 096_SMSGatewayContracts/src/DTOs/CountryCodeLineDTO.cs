/*
 * Pairs a numeric country code with a flag marking EEA membership.
 */
namespace SMSGateway.Contracts.DTOs
{
    public class CountryCodeLineDTO
    {
        public int CountryCode { get; set; }
        public bool IsEEA { get; set; }
    }
}
