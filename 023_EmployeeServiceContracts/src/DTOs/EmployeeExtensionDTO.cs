/*
 * Narrow employee view with only Id, Name, Login and the Extension string.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeExtensionDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Login { get; set; }

        public string Extension { get; set; }
    }
}
