namespace Warehouse.Contracts.DTO
{
    /// <summary>
    /// Quantity of one product at a unit price on a supplier invoice.
    /// </summary>
    public class SupplierInvoiceLineDTO
    {
        public int SupplierInvoiceID { get; set; }
        public int ProductID { get; set; }
        public int Quantity { get; set; }
        public decimal UnitPrice { get; set; }
    }
}
