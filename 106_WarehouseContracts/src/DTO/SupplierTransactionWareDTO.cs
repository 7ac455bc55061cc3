/*
 * Counts received units of a product for one purchase order line within a supplier transaction.
 */
namespace Warehouse.Contracts.DTO
{
    public class SupplierTransactionWareDTO
    {
        public int ID { get; set; }
        public int SupplierTransactionID { get; set; }
        public int PurchaseOrderLineID { get; set; }
        public int ProductID { get; set; }
        public int Quantity { get; set; }
    }
}
