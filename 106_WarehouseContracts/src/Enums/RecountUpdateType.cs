/*
 * Kinds of ware change in a recount, numbered 1 to 4.
 */
namespace Warehouse.Contracts.Enums
{
    public enum RecountUpdateType
    {
        Removal = 1,
        Addition = 2,
        StatusUpdate = 3,
        Move = 4
    }
}
