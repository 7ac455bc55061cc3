/*
 * Outcome per tally line; Missing is 0, the default for new lines.
 */
namespace Warehouse.Contracts.Enums
{
    public enum TallyUpdateType
    {
        Missing  = 0,
        Added    = 1,
        Confirmed= 2,
        Removed  = 3
    }
}
