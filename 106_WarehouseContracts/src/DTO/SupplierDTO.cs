/*
 * Names a supplier by id and whether it is active.
 */
namespace Warehouse.Contracts.DTO
{
    public class SupplierDTO
    {
        public int SupplierID { get; set; }
        public string SupplierName { get; set; }
        public bool Active { get; set; }
    }
}
