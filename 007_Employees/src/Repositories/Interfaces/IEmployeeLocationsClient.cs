/*
 * Client contract for employee company locations, where every call also carries a WL operator id.
 */
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Repositories.Interfaces
{
    public interface IEmployeeLocationsClient
    {
        Task<ResponseDTO<List<EmployeeCompanyLocationDTO>>> GetEmployeeLocations(int employeeID, int WlOperatorId);

        Task<ResponseDTO<EmployeeCompanyLocationDTO>> CreateEmployeeLocation(EmployeeCompanyLocationDTO companyLocation, int wlOperatorId);

        Task<ResponseDTO<EmployeeCompanyLocationDTO>> UpdateEmployeeLocation(EmployeeCompanyLocationDTO companyLocation, int wlOperatorId);

        /// <summary>
        /// Delete is keyed only by employee and operator id with no location id, unlike create and
        /// update, which take the whole DTO.
        /// </summary>
        Task<ResponseDTO> DeleteEmployeeLocation(int employeeID, int wlOperatorId);
    }
}
