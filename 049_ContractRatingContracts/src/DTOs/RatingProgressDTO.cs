/*
 * Carries a progress count: how many items are Finished out of Total.
 */
namespace ContractRating.Contracts.DTOs
{
    public class RatingProgressDTO
    {
        public int Total { get; set; }
        public int Finished { get; set; }
    }
}
