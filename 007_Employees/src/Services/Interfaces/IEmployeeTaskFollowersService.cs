/*
 * Mirrors IEmployeeTaskFollowersClient with EmployeeTaskFollowers objects. The profile ignores
 * their Name, so a mapped follower carries no name from the DTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Employees.Presentations;

namespace Employees.Services.Interfaces
{
    public interface IEmployeeTaskFollowersService
    {
        Task<ResponseDTO<List<EmployeeTaskFollowers>>> GetEmployeeTaskFollowers(int employeeID);

        Task<ResponseDTO<List<EmployeeTaskFollowers>>> GetEmployeeTaskFollowedBy(int employeeID);

        Task<ResponseDTO<EmployeeTaskFollowers>> CreateEmployeeTaskFollowers(EmployeeTaskFollowers employeeTaskFollower);

        Task<ResponseDTO<EmployeeTaskFollowers>> DeleteEmployeeTaskFollowers(int employeeID, int followersID);
    }
}
