/*
 * One unique id moved under the WareMovementDTO whose Id matches WareMovementID.
 */
namespace Warehouse.Contracts.DTO
{
    public class WareMovementDetailDTO
    {
        public int ID { get; set; }
        public int WareMovementID { get; set; }
        public int ProductID { get; set; }
        public string UniqueID { get; set; }
    }
}
