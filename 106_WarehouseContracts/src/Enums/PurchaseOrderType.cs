/*
 * Kinds of purchase order, numbered from 1; 0 names no member.
 */
namespace Warehouse.Contracts.Enums
{
    public enum PurchaseOrderType
    {
        PurchaseOrder = 1,
        BuyBack = 2,
        ReturnOrder = 3
    }
}
