/*
 * Client contract for an employee's company task followers, returning EmployeeService DTOs wrapped
 * in ResponseDTO. A follower is created from a whole DTO but deleted by the employee and company
 * id pair.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using EmployeeService.Contracts.DTOs;

namespace Employees.Repositories.Interfaces
{
    public interface ICompanyFollowersClient
    {
        Task<ResponseDTO<List<EmployeeCompanyFollowerDTO>>> GetCompanyTaskFollowers(int employeeID);

        Task<ResponseDTO<EmployeeCompanyFollowerDTO>> CreateCompanyTaskFollower(EmployeeCompanyFollowerDTO companyFollowerDTO);

        Task<ResponseDTO<EmployeeCompanyFollowerDTO>> DeleteCompanyTaskFollower(int employeeID, int companyID);
    }
}
