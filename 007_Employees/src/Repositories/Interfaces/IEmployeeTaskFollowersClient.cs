/*
 * Client contract for task followers between employees. Both reads return the same DTO list type,
 * and deletion takes the employee and follower id pair.
 */
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Repositories.Interfaces
{
    public interface IEmployeeTaskFollowersClient
    {
        Task<ResponseDTO<List<EmployeeTaskFollowerDTO>>> GetEmployeeTaskFollowers(int employeeID);

        Task<ResponseDTO<List<EmployeeTaskFollowerDTO>>> GetEmployeeTaskFollowedBy(int employeeID);

        Task<ResponseDTO<EmployeeTaskFollowerDTO>> CreateEmployeeTaskFollowers(EmployeeTaskFollowerDTO employeeTaskFollower);

        Task<ResponseDTO<EmployeeTaskFollowerDTO>> DeleteEmployeeTaskFollowers(int employeeID, int followersID);
    }
}
