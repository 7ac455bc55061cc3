/*
 * A plain data carrier for a brand, holding its integer ID, owning operator and name.
 */
namespace OCHService.Contracts.DTOs
{
    public partial class BrandDTO
    {
        public int ID { get; set; }
        public long OperatorID { get; set; }
        public string Name { get; set; }
    }
}
