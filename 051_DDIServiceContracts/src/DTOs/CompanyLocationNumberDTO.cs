/*
 * Pairs a phone number with a company location through that location's id.
 */
namespace DDIService.Contracts.DTOs
{
    public class CompanyLocationNumberDTO
    {
        public int CompanyLocationId { get; set; }
        public string Phone { get; set; }
    }
}
