/*
 * Holds an add-on rate for an operator, optionally tied to a product.
 */
namespace ContractRating.Contracts.DTOs
{
    public class SubscriptionAddonDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public decimal Rate { get; set; }

        public int? ProductId { get; set; }
    }
}
