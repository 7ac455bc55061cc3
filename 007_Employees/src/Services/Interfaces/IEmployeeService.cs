/*
 * Employee operations at the presentation level. Simple employee lists, access levels and
 * functions come back as plain lists, so callers get no ResponseDTO status for them. Reads and
 * writes of single employees return ResponseDTO-wrapped presentation Employee objects, which the
 * profile maps both ways from EmployeeDTO.
 */
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Employees.Presentations;

namespace Employees.Services.Interfaces
{
    public interface IEmployeeService
    {
        Task<List<EmployeeSimpleDTO>> GetAllLogins(bool showClosed);

        Task<List<EmployeeSimpleDTO>> GetEmployees(bool showClosed);

        /// <summary>
        /// Takes the same arguments as the GetEmployees overload below but returns unwrapped
        /// EmployeeSimpleDTO; the two differ by name, not by parameters.
        /// </summary>
        Task<List<EmployeeSimpleDTO>> GetEmployeesByCompany(int companyID, bool showClosed);

        Task<ResponseDTO<List<global::Employees.Presentations.Employee>>> GetEmployees(int companyID, bool showClosed);

        Task<ResponseDTO<global::Employees.Presentations.Employee>> GetEmployee(int companyID, int employeeID);

        Task<ResponseDTO<global::Employees.Presentations.Employee>> CreateEmployee(int comanyID, global::Employees.Presentations.Employee employee);

        Task<ResponseDTO<global::Employees.Presentations.Employee>> UpdateEmployee(int companyID, global::Employees.Presentations.Employee employee);

        Task<ResponseDTO> DeleteEmployee(int compnayID, int employeeID);

        /// <summary>
        /// Employee id precedes company id here and in ReactivateEmployee, the reverse of
        /// DeleteEmployee.
        /// </summary>
        Task<ResponseDTO> CloseEmployee(int employeeID, int comanyID, DateTime closedDate);

        Task<ResponseDTO> ReactivateEmployee(int employeeID, int companyID);

        Task<ResponseDTO<List<EmployeeCSVImportDTO>>> CreateEmployessFromCSV(List<EmployeeCSVImportDTO> csvImportDTOs, int companyID);

        Task<List<AccessLevelDTO>> GetAccessLevels();

        Task<List<AccessLevelNameDTO>> GetAccessLevelNames();

        Task<List<EmployeeFunction>> GetEmployeeFunctions();

        Task<ResponseDTO> AddFunctionsToEmployee(int employeeId, List<int> functions);
    }
}
