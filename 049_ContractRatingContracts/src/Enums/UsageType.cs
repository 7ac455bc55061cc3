/*
 * Usage kinds numbered 0 to 7; an unset value reads as Recurring.
 */
namespace ContractRating.Contracts.Enums
{
    public enum UsageType
    {
        Recurring,
        Data,
        Voice,
        Text,
        Other,
        OneTime,
        Discount,
        Premium,
    }
}
