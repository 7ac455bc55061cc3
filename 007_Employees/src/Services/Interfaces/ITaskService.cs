using System.Collections.Generic;
using System.Threading.Tasks;
using Employees.Presentations;

namespace Employees.Services.Interfaces
{
    /// <summary>
    /// Task groups of a white label and the task setup of an employee.
    /// </summary>
    public interface ITaskService
    {
        Task<List<TaskGroup>> GetTaskGroup(int wlOperatorId);

        Task<TaskSetup> GetTaskSetup(int employeeId);

        Task<TaskSetup> CreateTaskSetup(TaskSetup taskSetup);

        Task<TaskSetup> UpdateTaskSetup(TaskSetup taskSetup);
    }
}
