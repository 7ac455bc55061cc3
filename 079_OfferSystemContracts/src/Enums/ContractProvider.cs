/*
 * Lists the contract providers. UNKNOWN is 0, so it is the value of any provider field left unset.
 */
namespace OfferSystem.Contracts.Enums
{
    public enum ContractProvider
    {
        UNKNOWN = 0,
        DOCUSIGN = 1
    }
}
