/*
 * Amount units numbered from 0, so an unset field reads as STK.
 */
namespace ContractRating.Contracts.Enums
{
    public enum AmountType
    {
        STK,
        MIN,
        MB,
        money,
        AMOUNT,
    }
}
