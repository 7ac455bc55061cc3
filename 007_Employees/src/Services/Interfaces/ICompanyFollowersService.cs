/*
 * Mirrors ICompanyFollowersClient with presentation CompanyFollowers. The profile maps these from
 * EmployeeCompanyFollowerDTO while leaving Name unmapped.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using Employees.Presentations;

namespace Employees.Services.Interfaces
{
    public interface ICompanyFollowersService
    {
        Task<ResponseDTO<List<CompanyFollowers>>> GetCompanyFollowers(int employeeID);

        Task<ResponseDTO<CompanyFollowers>> CreateCompanyTaskFollower(CompanyFollowers companyFollower);

        Task<ResponseDTO<CompanyFollowers>> DeleteCompanyTaskFollower(int employeeID, int companyID);
    }
}
