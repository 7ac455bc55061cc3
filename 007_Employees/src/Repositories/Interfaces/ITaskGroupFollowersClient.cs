/*
 * Client contract for task group followers: reads are per employee, creation takes a full DTO, and
 * deletion is keyed by the employee and task group id pair.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using EmployeeService.Contracts.DTOs;

namespace Employees.Repositories.Interfaces
{
    public interface ITaskGroupFollowersClient
    {
        Task<ResponseDTO<List<EmployeeTaskGroupFollowerDTO>>> GetEmployeeTaskGroupFollowers(int employeeID);

        Task<ResponseDTO<EmployeeTaskGroupFollowerDTO>> CreateTaskGroupFollowers(EmployeeTaskGroupFollowerDTO taskGroupFollower);

        Task<ResponseDTO<EmployeeTaskGroupFollowerDTO>> DeleteTaskGroupFollowers(int employeeID, int taskGroupId);
    }
}
