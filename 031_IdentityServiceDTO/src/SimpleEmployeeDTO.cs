/*
 * Minimal employee view: an integer ID and a UserName string.
 */
namespace IdentityService.DTO
{
    public class SimpleEmployeeDTO
    {
        public int ID { get; set; }
        public string UserName { get; set; }
    }
}
