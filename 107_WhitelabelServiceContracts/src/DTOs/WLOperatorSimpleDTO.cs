/*
 * Same fields as WLOperatorDTO, minus the Tombstone timestamp.
 */
namespace WhitelabelService.Contracts.DTOs
{
    public class WLOperatorSimpleDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set;}
    }
}
