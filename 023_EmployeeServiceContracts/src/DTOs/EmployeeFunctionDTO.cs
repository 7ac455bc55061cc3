/*
 * Carries an Id and a Name for one employee function.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeFunctionDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

    }
}
