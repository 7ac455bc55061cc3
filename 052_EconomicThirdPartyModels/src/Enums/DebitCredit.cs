/*
 * Two posting sides: debit is 0, the default value, and credit is 1.
 */
namespace Economic.ThirdPartyModels.Enums
{
    public enum DebitCredit
    {
        debit,
        credit
    }
}
