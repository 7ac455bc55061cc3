/*
 * Same shape as IEmployeeLocationsClient, but it works with presentation EmployeeCompanyLocation
 * objects. The profile maps these to and from EmployeeCompanyLocationDTO in both directions.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Employees.Presentations;

namespace Employees.Services.Interfaces
{
    public interface IEmployeeLocationsService
    {
        Task<ResponseDTO<List<EmployeeCompanyLocation>>> GetEmployeeLocations(int employeeID, int WlOperatorId);

        Task<ResponseDTO<EmployeeCompanyLocation>> CreateEmployeeLocation(EmployeeCompanyLocation companyLocation, int wlOperatorId);

        Task<ResponseDTO<EmployeeCompanyLocation>> UpdateEmployeeLocation(EmployeeCompanyLocation companyLocation, int wlOperatorId);

        Task<ResponseDTO> DeleteEmployeeLocation(int employeeID, int wlOperatorId);
    }
}
