/*
 * Holds a company Id and a WLOperatorId value, with no logic of its own.
 */
namespace SetVariablesService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
    }
}
