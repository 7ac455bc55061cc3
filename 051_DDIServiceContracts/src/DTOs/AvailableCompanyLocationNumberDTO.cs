/*
 * Carries a location name paired with a phone number as plain data.
 */
namespace DDIService.Contracts.DTOs
{
    public class AvailableCompanyLocationNumberDTO
    {
        public string Location { get; set; }
        public string Phone { get; set; }
    }
}
