/*
 * Links a location name to a company through its company id, as settable data.
 */
namespace DDIService.Contracts.DTOs
{
    public class CompanyLocationDTO
    {
        public int CompanyLocationId { get; set; }
        public int CompanyId { get; set; }
        public string Location { get; set; }
    }
}
