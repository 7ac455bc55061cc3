/*
 * Minimal server reference with id and name, used as CompanyDTO.Server.
 */
namespace CompanyService.Contracts.DTOs
{
    public class ServerDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
