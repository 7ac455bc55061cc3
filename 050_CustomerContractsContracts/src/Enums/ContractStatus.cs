/*
 * Lists contract states; Temporary is 0, so it is the default value.
 */
namespace CustomerContracts.Contracts.Enums
{
    public enum ContractStatus
    {
        Temporary = 0,
        Active = 1,
        Closed = 2
    }
}
