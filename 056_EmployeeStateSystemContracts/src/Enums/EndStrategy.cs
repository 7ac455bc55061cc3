/*
 * NOTHING is zero, so an unset end strategy reads as NOTHING.
 */
namespace EmployeeStateSystem.Contracts.Enums
{
    public enum EndStrategy
    {
        NOTHING        = 0,
        FORCE_CHANGE   = 1
    }
}
