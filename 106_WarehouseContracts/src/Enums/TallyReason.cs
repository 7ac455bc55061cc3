/*
 * Why a tally was made; Regular is 0 and the default.
 */
namespace Warehouse.Contracts.Enums
{
    public enum TallyReason
    {
        Regular = 0,
        Removed = 1,
        Conversion = 2
    }
}
