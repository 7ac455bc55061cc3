/*
 * Pairs a company location id with one phone number.
 */
namespace CompanyService.Contracts.DTOs
{
    public class CompanyLocationNumberDTO
    {
        public int CompanyLocationId { get; set; }
        public string Phone { get; set; }
    }
}
