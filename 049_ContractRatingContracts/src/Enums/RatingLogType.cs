/*
 * Rating log kinds numbered 0 to 2, with OVERDRAFT first.
 */
namespace ContractRating.Contracts.Enums
{
    public enum RatingLogType
    {
        OVERDRAFT,
        CONTRACT,
        RESELLER
    }
}
