/*
 * One unique id received for a purchase order line; ProductName starts as an empty string rather
 * than null.
 */
namespace Warehouse.Contracts.DTO
{
    public class SupplierTransactionDetailDTO
    {
        public int ID { get; set; }
        public int SupplierTransactionID { get; set; }
        public int PurchaseOrderLineID { get; set; }
        public int ProductID { get; set; }
        public string UniqueID { get; set; }
        public string ProductName { get; set; } = string.Empty;
    }
}
