/*
 * Declares asynchronous employee-state reads for a company, optionally narrowed to one employee,
 * plus a separate read of active states.
 */
using CommonDTO;
using EmployeeStateSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EmployeeStateAPI
{
    public interface IEmployeeStateClient
    {
        Task<ResponseDTO<List<EmployeeStateSimpleDTO>>> GetActiveEmployeeStates(int companyId);
        Task<ResponseDTO<List<EmployeeStateSimpleDTO>>> GetEmployeeStates(int companyId);
        Task<ResponseDTO<List<EmployeeStateSimpleDTO>>> GetEmployeeStates(int companyId, int employeeId);
    }
}
