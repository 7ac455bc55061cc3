/*
 * Repository contract that loads all task priorities; unlike most others it takes no operator id.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Repositories
{
    public interface ITaskPriorityRepository
    {
        Task<ResponseDTO<List<TaskPrioritySimpleDTO>>> GetPriorities();
    }
}
