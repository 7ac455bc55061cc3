/*
 * Describes one subscription for an operator: its AbbType, name, price, optional product and
 * whether it is a pool subscription.
 */
namespace ContractRating.Contracts.DTOs
{
    public class SubscriptionDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public int AbbType { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public int? ProductId { get; set; }

        public bool PoolSubscription { get; set; }
    }
}
