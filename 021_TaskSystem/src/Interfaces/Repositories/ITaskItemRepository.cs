/*
 * Repository contract for the entries of a task: listing them with or without HTML content per
 * getHtml, and creating or updating one, each returning a TaskItemDTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Repositories
{
    public interface ITaskItemRepository
    {
        Task<ResponseDTO<List<TaskItemDTO>>> GetTaskItems(int wlOperatorId, int taskId, bool getHtml);
        Task<ResponseDTO<TaskItemDTO>> CreateTaskItem(int wlOperatorId, TaskItemDTO TaskItem);
        Task<ResponseDTO<TaskItemDTO>> UpdateTaskItem(int wlOperatorId, TaskItemDTO TaskItem);
    }
}
