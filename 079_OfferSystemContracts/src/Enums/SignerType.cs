/*
 * Two signer kinds, numbered from 1, so no member has the value 0.
 */
namespace OfferSystem.Contracts.Enums
{
    public enum SignerType
    {
        CUSTOMER = 1,
        WHITELABEL = 2
    }
}
