/*
 * Explicit fixed codes whose declaration order differs from numeric order, 10053 to 10055.
 */
namespace ErpService.Contracts.Enums
{
    public enum IdentityFunctions
    {
        MenuFunctionsView = 10055,
        MenuFunctionsAdd = 10053,
        MenuFunctionsRemove = 10054,
    }
}
