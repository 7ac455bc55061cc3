/*
 * Service contract for task entries that works with the presentation TaskItem instead of
 * TaskItemDTO; the mapping profile defines the conversion between the two.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskSystem.Presentation;

namespace TaskSystem.Interfaces.Services
{
    public interface ITaskItemService
    {
        Task<ResponseDTO<List<TaskItem>>> GetTaskItems(int wlOperatorId, int taskId, bool getHtml);
        Task<ResponseDTO<TaskItem>> CreateTaskItem(int wlOperatorId, TaskItem TaskItem);
        Task<ResponseDTO<TaskItem>> UpdateTaskItem(int wlOperatorId, TaskItem TaskItem);
    }
}
