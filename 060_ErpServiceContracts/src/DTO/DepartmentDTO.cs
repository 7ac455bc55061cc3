/*
 * Holds a department's ID, name, WLOperatorID and email address.
 */
namespace ErpService.Contracts.DTO
{
    public class DepartmentDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int WLOperatorID { get; set; }
        public string Email { get; set; }
    }
}
