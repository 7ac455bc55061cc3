/*
 * Declares create and delete of task group followers, plus a list for one employee. Deletion is
 * keyed by employee and task group ids and still returns a TaskGroupFollower response.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Employees.Presentations;

namespace Employees.Services.Interfaces
{
    /// <summary>
    /// Presentation-model version of the task group follower client.
    /// </summary>
    public interface ITaskGroupFollowersService
    {
        Task<ResponseDTO<TaskGroupFollower>> CreateTaskGroupFollowers(TaskGroupFollower taskGroupFollower);

        Task<ResponseDTO<TaskGroupFollower>> DeleteTaskGroupFollowers(int employeeID, int taskGroupId);

        Task<ResponseDTO<List<TaskGroupFollower>>> GetTaskGroupFollowers(int employeeID);
    }
}
