/*
 * Declares asynchronous calls that fetch an employee's task setup by employee id, or create or
 * update one, each returning the setup wrapped in a ResponseDTO.
 */
using CommonDTO;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Services
{
    public interface ITaskSetupService
    {
        Task<ResponseDTO<TaskSetupDTO>> GetTaskSetup(int employeeId);
        Task<ResponseDTO<TaskSetupDTO>> CreateTaskSetup(TaskSetupDTO taskSetup);
        Task<ResponseDTO<TaskSetupDTO>> UpdateTaskSetup(TaskSetupDTO taskSetup);
    }
}
