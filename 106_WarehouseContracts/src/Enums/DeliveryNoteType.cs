/*
 * Distribution aliases CREDITORDER's value 1, so the two compare equal.
 */
namespace Warehouse.Contracts.Enums
{
    public enum DeliveryNoteType
    {
        ORDER,
        CREDITORDER,
        Distribution = CREDITORDER
    }
}
