/*
 * Holds an employee's id, name and the id of its company.
 */
namespace Warehouse.Contracts.DTO
{
    public class EmployeeDTO
    {
        public int ID { get; set; }
        public int CompanyID { get; set; }
        public string Name { get; set; }
    }
}
