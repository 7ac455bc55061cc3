/*
 * Reduced product shape holding only id, WLOperatorId and name, without prices.
 */
namespace Butterfly.Contracts.DTOs
{
    public class ProductSimpleDTO
    {

        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public string Name { get; set; }
    }
}
