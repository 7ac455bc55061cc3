/*
 * Declares asynchronous employee operations on the Identity DTOs: reading, updating, copying an
 * employee to several wlOperators and closing employees in bulk.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Identity = IdentityService.DTO;

namespace ApiClients.IdentityAPI
{
    public interface IEmployeeClient
    {
        Task<Identity.EmployeeDTO> GetEmployee(int id);
        /// <summary>
        /// Takes both wlOperatorId and employeeId and returns the EmployeeWithWLs shape rather than
        /// an EmployeeDTO.
        /// </summary>
        Task<Identity.EmployeeWithWLs> GetEmployeesWithWL(int wlOperatorId, int employeeId);
        Task<Identity.EmployeeDTO> UpdateEmployee(Identity.EmployeeDTO employee);
        Task<List<Identity.EmployeeDTO>> CopyEmployeeWL(int employeeId, List<int> wlOperators);
        Task<List<Identity.EmployeeDTO>> CloseEmployees(List<Identity.CloseEmployee> employees);
    }
}
