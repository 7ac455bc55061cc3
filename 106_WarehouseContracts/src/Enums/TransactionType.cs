/*
 * Kinds of stock transaction numbered 1 to 9; an unset value is 0, which names none.
 */
namespace Warehouse.Contracts.Enums
{
    public enum TransactionType
    {
        Bought = 1,
        Return = 2,
        Sale = 3,
        Credit = 4,
        AdjustValue = 5,
        AdjustQuantity = 6,
        WareMovement = 7,
        RemovedWare = 8,
        ConvertedWare = 9
    }
}
