/*
 * Lists contract kinds; Nothing is zero, so an unassigned field defaults to it.
 */
namespace CustomerContracts.Contracts.Enums
{
    public enum ContractType
    {
        Nothing,
        Contract,
        Rettelse
    }
}
