/*
 * Plain data shape for a company: an id, an owning WLOperatorId and a name.
 */
namespace Butterfly.Contracts.DTOs
{
    public class CompanyDTO
    {

        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public string Name { get; set; }
    }
}
