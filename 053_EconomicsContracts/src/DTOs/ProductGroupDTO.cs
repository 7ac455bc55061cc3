/*
 * Holds a product group's transfer-disable flag and commission product number for one
 * WLOperatorId.
 */
namespace Economics.Contracts.DTOs
{
    public class ProductGroupDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public bool? DisableTransferToEconomics { get; set; }
        public string EcoCommisionProductNumber { get; set; }
    }
}
