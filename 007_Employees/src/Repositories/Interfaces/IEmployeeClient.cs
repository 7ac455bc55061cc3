/*
 * Raw client contract for employee data, where every call returns a ResponseDTO, with or without a
 * payload, carrying EmployeeService DTOs. Most calls are scoped by company id. The employee list
 * calls also take a showClosed flag.
 */
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Employees.Presentations;

namespace Employees.Repositories.Interfaces
{
    public interface IEmployeeClient
    {
        Task<ResponseDTO<List<EmployeeSimpleDTO>>> GetEmployees(bool showClosed);

        Task<ResponseDTO<List<EmployeeSimpleDTO>>> GetAllLogins(bool showClosed);

        /// <summary>
        /// Shares its name with the call above but returns full EmployeeDTO instead of
        /// EmployeeSimpleDTO; the extra company id argument selects this overload.
        /// </summary>
        Task<ResponseDTO<List<EmployeeDTO>>> GetEmployees(int companyID, bool showClosed);

        Task<ResponseDTO<List<EmployeeSimpleDTO>>> GetEmployeesSimple(int companyID, bool showClosed);

        Task<ResponseDTO<EmployeeDTO>> CreateEmployee(int companyID, EmployeeDTO employee, bool noLogin = false);

        Task<ResponseDTO<EmployeeDTO>> GetEmployee(int companyID, int employeeId);

        Task<ResponseDTO<List<EmployeeCSVImportDTO>>> CreateEmployessFromCSV(List<EmployeeCSVImportDTO> csvImportDTOs, int companyID);

        Task<ResponseDTO<EmployeeDTO>> UpdateEmployee(int companyID, EmployeeDTO employee, bool noLogin = false);

        Task<ResponseDTO> DeleteEmployee(int companyID, int employeeID);

        /// <summary>
        /// Employee id comes first here and in ReactivateEmployee, the reverse of DeleteEmployee;
        /// both ids are int, so swapped arguments still compile.
        /// </summary>
        Task<ResponseDTO> CloseEmployee(int employeeID, int comanyID, DateTime closedDate);

        Task<ResponseDTO> ReactivateEmployee(int employeeID, int companyID);

        Task<ResponseDTO<List<AccessLevelDTO>>> GetAccessLevels();

        Task<ResponseDTO<List<AccessLevelNameDTO>>> GetAccessLevelNames();

        Task<ResponseDTO<List<EmployeeFunction>>> GetEmployeeFunctions();

        Task<ResponseDTO> AddFunctionsToEmployee(int employeeId, List<int> functions);
    }
}
