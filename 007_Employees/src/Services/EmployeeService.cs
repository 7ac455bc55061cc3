/*
 * Adapts the employee API client for the presentation layer, translating between client DTOs and
 * the Employee presentation model with the injected AutoMapper mapper. Every method makes one
 * awaited client call and then follows one of three shapes. List lookups swallow a failed response
 * and return an empty list, so callers cannot tell a failure from no data. ResponseDTO methods
 * rebuild the envelope from the client's Errors or from its mapped Data. Close, reactivate and
 * delete hand the client's response back untouched. No state is kept between calls beyond the two
 * injected dependencies.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using Employees.Presentations;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using CommonDTO.Extensions;
using WpfControls.Layout;

namespace Employees.Services
{
    public class EmployeeService : IEmployeeService
    {
        private readonly IEmployeeClient employeeClient;
        private readonly AutoMapper.IMapper mapper;
        public EmployeeService(IEmployeeClient employeeClient, AutoMapper.IMapper mapper)
        {
            this.employeeClient = employeeClient;
            this.mapper = mapper;
        }

        /// <summary>
        /// Returns the client's simple DTOs unmapped, and on failure the errors are dropped and an
        /// empty list comes back. The overload that also takes a company id returns full Employee
        /// models in a ResponseDTO instead.
        /// </summary>
        public async Task<List<EmployeeSimpleDTO>> GetEmployees(bool showClosed)
        {
            var response = await employeeClient.GetEmployees(showClosed);
            if (!response.Success)
            {
                return new List<EmployeeSimpleDTO>();
            }
            return response.Data;
        }


        public async Task<List<EmployeeSimpleDTO>> GetAllLogins(bool showClosed)
        {
            var response = await employeeClient.GetAllLogins(showClosed);
            if (!response.Success)
            {
                return new List<EmployeeSimpleDTO>();
            }
            return response.Data;
        }


        /// <summary>
        /// Calls the client's GetEmployeesSimple rather than GetEmployees, so the result is the
        /// simple DTO shape for one company. A failure again yields an empty list.
        /// </summary>
        public async Task<List<EmployeeSimpleDTO>> GetEmployeesByCompany(int companyID, bool showClosed)
        {
            var response = await employeeClient.GetEmployeesSimple(companyID, showClosed);
            if (!response.Success)
            {
                return new List<EmployeeSimpleDTO>();
            }
            return response.Data;
        }

        public async Task<ResponseDTO> CloseEmployee(int employeeID, int companyID, DateTime closedDate)
        {
            return await employeeClient.CloseEmployee(employeeID, companyID, closedDate);
        }

        public async Task<ResponseDTO> ReactivateEmployee(int employeeID, int companyID)
        {
            return await employeeClient.ReactivateEmployee(employeeID, companyID);
        }

        /// <summary>
        /// The employee is mapped to EmployeeDTO for the request, while NoLogin travels as a
        /// separate argument. The created record comes back mapped to Employee, with NoLogin and
        /// ObjectState left as the mapper sets them rather than recomputed as GetEmployee does.
        /// </summary>
        public async Task<ResponseDTO<Employee>> CreateEmployee(int comanyID, Employee employee)
        {
            var response = await employeeClient.CreateEmployee(comanyID, mapper.Map<EmployeeDTO>(employee), employee.NoLogin);
            if (!response.Success)
            {
                return new ResponseDTO<Employee>(response.Errors);
            }

            return new ResponseDTO<Employee>(mapper.Map<Employee>(response.Data));
        }

        /// <summary>
        /// Sends all import rows in one call and returns the client's row DTOs in a new envelope
        /// without mapping them.
        /// </summary>
        public async Task<ResponseDTO<List<EmployeeCSVImportDTO>>> CreateEmployessFromCSV(List<EmployeeCSVImportDTO> csvImportDTOs, int companyID)
        {

            var response = await employeeClient.CreateEmployessFromCSV(csvImportDTOs, companyID);
            if (!response.Success)
            {
                return new ResponseDTO<List<EmployeeCSVImportDTO>>(response.Errors);
            }

            return new ResponseDTO<List<EmployeeCSVImportDTO>>(response.Data);
        }


        public async Task<ResponseDTO> DeleteEmployee(int companyID, int employeeID)
        {
            return await employeeClient.DeleteEmployee(companyID, employeeID);
        }

        /// <summary>
        /// Every returned employee is marked Unchanged so the screen starts with no pending changes.
        /// NoLogin is derived from the login because the backend only sends the login.
        /// </summary>
        public async Task<ResponseDTO<List<Employee>>> GetEmployees(int companyID, bool showClosed)
        {
            var request = await employeeClient.GetEmployees(companyID, showClosed);

            if (!request.Success)
            {
                return new ResponseDTO<List<Employee>>(request.Errors);
            }

            List<Employee> employees = mapper.Map<List<Employee>>(request.Data);

            foreach(Employee employee in employees)
            {
                // Worked case: a Login of null, empty or only spaces, such as "  ", gives NoLogin
                // true, while "abc" gives false.
                employee.NoLogin = string.IsNullOrWhiteSpace(employee.Login);
	            employee.ObjectState = ObjectState.Unchanged;
            }

            return new ResponseDTO<List<Employee>>(employees);
        }

        public async Task<ResponseDTO<Employee>> GetEmployee(int companyID, int employeeID)
        {
            var request = await employeeClient.GetEmployee(companyID, employeeID);
            if (!request.Success)
            {
                return new ResponseDTO<Employee>(request.Errors);
            }
            // Same post-processing as the list overload, so loading a single employee and loading
            // a list leave an employee with the same NoLogin and ObjectState.
            var employee = mapper.Map<Employee>(request.Data);
            employee.NoLogin = string.IsNullOrWhiteSpace(employee.Login);
            employee.ObjectState = ObjectState.Unchanged;
            return new ResponseDTO<Employee>(employee);
        }

        /// <summary>
        /// Mirrors CreateEmployee: NoLogin is passed beside the mapped DTO. The returned Employee
        /// is mapped from the server's copy, not from the instance passed in.
        /// </summary>
        public async Task<ResponseDTO<Employee>> UpdateEmployee(int companyID, Employee employee)
        {
            var response = await employeeClient.UpdateEmployee(companyID, mapper.Map<EmployeeDTO>(employee), employee.NoLogin);
            if (!response.Success)
            {
                return new ResponseDTO<Employee>(response.Errors);
            }

            return new ResponseDTO<Employee>(mapper.Map<Employee>(response.Data));
        }

        public async Task<List<AccessLevelNameDTO>> GetAccessLevelNames()
        {
            var response = await employeeClient.GetAccessLevelNames();
            if (!response.Success)
            {
                return new List<AccessLevelNameDTO>();
            }
            return response.Data;
        }

        public async Task<List<AccessLevelDTO>> GetAccessLevels()
        {
            var response = await employeeClient.GetAccessLevels();
            if (!response.Success)
            {
                return new List<AccessLevelDTO>();
            }
            return response.Data;
        }

	    public async Task<List<EmployeeFunction>> GetEmployeeFunctions()
	    {
		    var response = await employeeClient.GetEmployeeFunctions();
		    if (!response.Success)
		    {
			    return new List<EmployeeFunction>();
		    }
		    return response.Data;
	    }

	    /// <summary>
	    /// On failure a new ResponseDTO carrying only the client's Errors is returned. On success
	    /// the client's own response object is returned unchanged.
	    /// </summary>
	    public async Task<ResponseDTO> AddFunctionsToEmployee(int employeeId, List<int> functions)
		{
			var response = await employeeClient.AddFunctionsToEmployee(employeeId, functions);
			if (!response.Success)
			{
				return new ResponseDTO(response.Errors);
			}
			return response;
		}
    }
}
