namespace Warehouse.Contracts.DTO
{
    /// <summary>
    /// Stock of one product on a storage card: units in stock, their average unit value and the
    /// total value.
    /// </summary>
    public class StorageCardProductDTO
    {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int Units { get; set; }
        public decimal AvgUnitValue { get; set; }
        public decimal TotalValue { get; set; }
    }
}
