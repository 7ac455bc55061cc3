/*
 * Forwards adding and removing a follower, given as an employee id on a task id, to the follower
 * repository. The repository's ResponseDTO is returned as is.
 */
using System.Threading.Tasks;
using TaskSystem.Interfaces.Repositories;
using TaskSystem.Interfaces.Services;
using CommonDTO;

namespace TaskSystem.Services
{
    public class TaskFollowerService : ITaskFollowerService
    {
        private readonly ITaskFollowerRepository repository;

        public TaskFollowerService(ITaskFollowerRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Duplicate or unknown followers are not checked here; any such outcome is left to the
        /// repository's response.
        /// </summary>
        public async Task<ResponseDTO> CreateFollower(int wlOperatorId, int taskId, int employeeId)
        {
            return await repository.CreateFollower(wlOperatorId, taskId, employeeId);
        }
        public async Task<ResponseDTO> DeleteFollower(int wlOperatorId, int taskId, int employeeId)
        {
            return await repository.DeleteFollower(wlOperatorId, taskId, employeeId);
        }
    }
}
