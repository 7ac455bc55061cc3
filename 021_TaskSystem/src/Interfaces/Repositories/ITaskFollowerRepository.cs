/*
 * Repository contract that adds or removes an employee as follower of a task, returning a plain
 * ResponseDTO without payload.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace TaskSystem.Interfaces.Repositories
{
    public interface ITaskFollowerRepository
    {
        Task<ResponseDTO> CreateFollower(int wlOperatorId, int taskId, int employeeId);
        Task<ResponseDTO> DeleteFollower(int wlOperatorId, int taskId, int employeeId);
    }
}
