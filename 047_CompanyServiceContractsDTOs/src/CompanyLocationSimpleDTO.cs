/*
 * Trimmed location view: id, owning company and location name only.
 */
namespace CompanyService.Contracts.DTOs
{
    public class CompanyLocationSimpleDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public string Location { get; set; }
    }
}
