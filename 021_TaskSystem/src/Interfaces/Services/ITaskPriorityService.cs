/*
 * Declares one asynchronous call that returns the task priorities as simple DTOs, wrapped in a
 * ResponseDTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Services
{
    public interface ITaskPriorityService
    {
        /// <summary>
        /// Returns the task priorities.
        /// </summary>
        Task<ResponseDTO<List<TaskPrioritySimpleDTO>>> GetPriorities();
    }
}
