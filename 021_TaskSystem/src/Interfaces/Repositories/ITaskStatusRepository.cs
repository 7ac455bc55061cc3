/*
 * Repository contract that loads all task statuses; like priorities, it takes no operator id.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Repositories
{
    public interface ITaskStatusRepository
    {
        Task<ResponseDTO<List<TaskStatusSimpleDTO>>> GetStatuses();
    }
}
