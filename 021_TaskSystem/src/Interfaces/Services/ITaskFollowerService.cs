/*
 * Service contract mirroring the follower repository: add or remove an employee as follower of a
 * task.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace TaskSystem.Interfaces.Services
{
    public interface ITaskFollowerService
    {
        Task<ResponseDTO> CreateFollower(int wlOperatorId, int taskId, int employeeId);
        Task<ResponseDTO> DeleteFollower(int wlOperatorId, int taskId, int employeeId);
    }
}
