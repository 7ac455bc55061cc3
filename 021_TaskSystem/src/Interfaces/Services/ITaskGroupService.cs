/*
 * Service contract returning the task groups for an operator, with the repository's DTO signature.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Services
{
    public interface ITaskGroupService
    {
        Task<ResponseDTO<List<TaskGroupSimpleDTO>>> GetTaskGroups(int wlOperatorId);
    }
}
