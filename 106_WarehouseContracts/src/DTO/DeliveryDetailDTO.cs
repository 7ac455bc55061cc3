namespace Warehouse.Contracts.DTO
{
    /// <summary>
    /// One unique ware delivered on a delivery note, linked back to the sales order line and
    /// product it is delivered against.
    /// </summary>
    public class DeliveryDetailDTO
    {
        public int ProductId { get; set; }
        public int OrderProductId { get; set; }
        public int OrderLineId { get; set; }
        public string UniqueId { get; set; }
    }
}
