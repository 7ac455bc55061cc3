/*
 * Declares one asynchronous call returning the task statuses as simple DTOs inside a ResponseDTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Services
{
    public interface ITaskStatusService
    {
        /// <summary>
        /// Returns the task statuses.
        /// </summary>
        Task<ResponseDTO<List<TaskStatusSimpleDTO>>> GetStatuses();
    }
}
