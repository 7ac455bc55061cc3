/*
 * Names six employee-state-service functions with explicit integer values, so reordering the
 * members cannot change the numbers they map to.
 */
namespace EmployeeStateSystem.Contracts.Enums
{
    public enum IdentityFunction
    {
        EmployeeStateService_States_Created                      = 10575,
        EmployeeStateService_States_Edit                         = 10576,
        EmployeeStateService_States_Delete                       = 10577,
        EmployeeStateService_EmployeeStates_OtherCompany         = 10579,
        EmployeeStateService_EmployeeStates_OtherEmployees       = 10580,
        EmployeeStateService_EmployeeStates_OtherWhitelabels     = 10584
    }
}
