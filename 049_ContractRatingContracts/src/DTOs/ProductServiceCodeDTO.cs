/*
 * Links a service code id to a product id and also carries the linked ProductDTO.
 */
namespace ContractRating.Contracts.DTOs
{

    public class ProductServiceCodeDTO
    {

        public int Id { get; set; }

        public int ServiceCodeId { get; set; }

        public int ProductId { get; set; }

        public virtual ProductDTO Product { get; set; }
    }
}
