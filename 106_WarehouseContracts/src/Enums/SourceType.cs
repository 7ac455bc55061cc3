/*
 * Kinds of record a movement comes from, numbered 1 to 5.
 */
namespace Warehouse.Contracts.Enums
{
    public enum SourceType
    {
        PurchaseOrder = 1,
        Order = 2,
        Movement = 3,
        Tally = 4,
        Adjustment = 5
    }
}
