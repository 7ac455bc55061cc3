/*
 * Service contract for task lines that returns the module's TaskLineSimple, TaskLine and
 * TaskUpdateResponse types where the repository returns DTOs; the mapping profile defines those
 * conversions.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Models;
using TaskSystem.Presentation;

namespace TaskSystem.Interfaces.Services
{
    public interface ITaskLineService
    {
        Task<ResponseDTO<List<TaskLineSimple>>> GetTasks(int wlOperatorId, List<int> employeeIds, List<int> statusIds, List<int> priorityIds, List<int> groupIds, int? companyId, bool taskToday);
        Task<ResponseDTO<List<TaskLineSimple>>> GetCompanyTasks(int wlOperatorId, int companyId, List<int> employeeIds, List<int> statusIds, List<int> priorityIds, List<int> groupIds, bool taskToday, int take);
        Task<ResponseDTO<List<TaskLineSimple>>> GetTasks(int wlOperatorId, string search);
        Task<ResponseDTO<TaskLine>> GetTask(int wlOperatorId, int taskId, bool showHTML);
        /// <summary>
        /// Create and update take a TaskLine plus its comments as TaskItem entries, where the
        /// repository takes a single TaskUpdateRequestDTO, so an implementation has to build that
        /// request.
        /// </summary>
        Task<ResponseDTO<TaskUpdateResponse>> CreateTask(int wlOperatorId, TaskLine task, List<TaskItem> comments);
        Task<ResponseDTO<TaskUpdateResponse>> UpdateTask(int wlOperatorId, TaskLine task, List<TaskItem> comments, bool updateDescription);
        /// <summary>
        /// GroupUpdate still takes the request DTO directly, unlike create and update.
        /// </summary>
        Task<ResponseDTO> GroupUpdate(int wlOperatorId, TaskGroupUpdateRequestDTO request);
        Task<ResponseDTO> DeleteReminder(int wlOperatorId, int taskId);
        Task<ResponseDTO> SetTaskViewed(int wlOperatorId, int taskId);
        Task<ResponseDTO> AddTFSId(int wlOperatorId, int taskId, int tfsId);
        Task<ResponseDTO> CheckTaskExists(int wlOperatorId, int taskId);
    }
}
