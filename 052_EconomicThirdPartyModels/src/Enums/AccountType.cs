/*
 * Names account kinds, valued implicitly from 0 (profitAndLoss) to 6 (sumAlpha).
 */
namespace Economic.ThirdPartyModels.Enums
{
    public enum AccountType
    {
        profitAndLoss,
        status,
        totalFrom,
        heading,
        headingStart,
        sumInterval,
        sumAlpha,
    }
}
