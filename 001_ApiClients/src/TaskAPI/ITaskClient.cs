using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.TaskAPI
{
    /// <summary>
    /// Reads and updates tasks, task groups and departments in the ERP service.
    /// </summary>
    public interface ITaskClient
    {
        Task<List<TaskGroupDTO>> GetTaskGroups();
        Task<List<DepartmentDTO>> GetDepartments();
        Task<List<TaskDTO>> GetOpenTasksByCompany(int company);
        Task<TaskDTO> GetTaskById(int taskId);
        Task<bool> UpdateTask(TaskDTO task);
    }
}
