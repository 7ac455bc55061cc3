/*
 * A plain data carrier for a service operator, holding its ID, owning operator and name.
 */
namespace OCHService.Contracts.DTOs
{
    public partial class ServiceOperatorDTO
    {
        public int ID { get; set; }
        public long OperatorID { get; set; }
        public string Name { get; set; }
    }
}
