/*
 * NotRelevant aliases NoAgreement, so both names carry value four.
 */
namespace ErpService.Contracts.Enums
{
    public enum InfosecAgreementTypes
    {
        zalmenixStandard = 1,
        zalmenixSpecial = 2,
        Supplier = 3,
        NoAgreement = 4,
        NotRelevant = NoAgreement
    }
}
