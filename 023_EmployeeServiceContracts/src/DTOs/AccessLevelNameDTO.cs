/*
 * Slim access-level shape with only an Id and a Name.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class AccessLevelNameDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
