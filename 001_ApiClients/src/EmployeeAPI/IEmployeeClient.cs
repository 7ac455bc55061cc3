/*
 * Declares asynchronous employee reads by company, plus a read of all employees that takes no
 * company filter.
 */
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EmployeeAPI
{
    public interface IEmployeeClient
    {
        /// <summary>
        /// showClosed defaults to false when omitted.
        /// </summary>
        Task<List<EmployeeSimpleDTO>> GetEmployeesSimple(int companyId, bool showClosed = false);

        Task<List<EmployeeSimpleDTO>> GetAllEmployees();

        /// <summary>
        /// Only GetEmployee wraps its result in a ResponseDTO; the two list methods return bare
        /// lists.
        /// </summary>
        Task<ResponseDTO<EmployeeDTO>> GetEmployee(int companyId, int employeeId);
    }
}
