/*
 * BEGIN_ACTION is zero, so an unset StartType reads as BEGIN_ACTION.
 */
namespace EmployeeStateSystem.Contracts.Enums
{
    public enum StartType
    {
        BEGIN_ACTION    = 0,
        END_ACTION      = 1
    }
}
