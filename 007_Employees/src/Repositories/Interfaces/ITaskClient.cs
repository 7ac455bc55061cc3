/*
 * Task service contract: task groups are looked up by WL operator id and a task setup by employee
 * id. Setups have separate create and update calls.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace Employees.Repositories.Interfaces
{
    public interface ITaskClient
    {
        Task<ResponseDTO<List<TaskGroupDTO>>> GetTaskGroups(int wlOperatorId);

        Task<ResponseDTO<TaskSetupDTO>> GetTaskSetup(int employeeID);

        Task<ResponseDTO<TaskSetupDTO>> CreateTaskSetup(TaskSetupDTO taskSetupDTO);

        Task<ResponseDTO<TaskSetupDTO>> UpdateTaskSetup(TaskSetupDTO taskSetupDTO);
    }
}
