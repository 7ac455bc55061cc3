/*
 * Contract states numbered 0 to 2; an unset value reads as Temporary.
 */
namespace ContractRating.Contracts.Enums
{
    public enum ContractStatus
    {
        Temporary,
        Active,
        Closed
    }
}
