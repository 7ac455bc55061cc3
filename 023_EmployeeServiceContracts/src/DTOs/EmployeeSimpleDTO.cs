/*
 * Compact employee summary in which IsClosed and IsActive travel as two independent flags.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeSimpleDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Login { get; set; }

        public int Company { get; set; }

        public bool IsClosed { get; set; }

        public bool IsActive { get; set; }
    }
}
