/*
 * Call record kinds; FIXNET is 0, so it is the default value.
 */
namespace ContractRating.Contracts.Enums
{
    public enum CDRType
    {
        FIXNET,
        MOBILE
    }
}
