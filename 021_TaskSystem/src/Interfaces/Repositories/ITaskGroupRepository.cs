/*
 * Repository contract that loads the list of task groups for an operator, wrapped in a
 * ResponseDTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Repositories
{
    public interface ITaskGroupRepository
    {
        Task<ResponseDTO<List<TaskGroupSimpleDTO>>> GetTaskGroups(int wlOperatorId);
    }
}
