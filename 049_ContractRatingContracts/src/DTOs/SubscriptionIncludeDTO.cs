/*
 * Maps an AbbType for an operator to an optional Include count for a service code or group service
 * code.
 */
namespace ContractRating.Contracts.DTOs
{
    public class SubscriptionIncludeDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public int AbbType { get; set; }

        public int? ServiceCodeId { get; set; }

        public int? Include { get; set; }

        public int? GroupServiceCodeId { get; set; }
    }
}
