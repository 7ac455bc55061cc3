/*
 * Agreement kinds numbered from 1; no member has value 0, so a default value matches none.
 */
namespace jalvano.Infosec.DTO
{
    public enum InfosecAgreementTypes
    {
        zalmenixStandard = 1, 
        zalmenixSpecial = 2,
        Supplier = 3,
        NoAgreement = 4,
    }
}
