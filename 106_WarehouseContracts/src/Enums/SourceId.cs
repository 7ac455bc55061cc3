/*
 * Three source kinds numbered 1 to 3; the default 0 names none.
 */
namespace Warehouse.Contracts.Enums
{
    public enum SourceId
    {
        Purchased = 1,
        Sold      = 2,
        Adjustment= 3
    }
}
