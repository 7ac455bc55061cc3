/*
 * Creation sources; SYSTEM is 0 and so is the default.
 */
namespace ContractRating.Contracts.Enums
{
    public enum CreationType
    {
        SYSTEM,
        ECONOMIC
    }
}
