/*
 * Repository contract for task lines that works only with service DTOs. It covers filtered and
 * searched lists of simple rows, one full task, create and update through a request DTO, and
 * per-task actions.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Repositories
{
    public interface ITaskLineRepository
    {
        /// <summary>
        /// Filtered query in which companyId is nullable, unlike GetCompanyTasks, which requires a
        /// company and caps results with take.
        /// </summary>
        Task<ResponseDTO<List<TaskLineSimpleDTO>>> GetTasks(int wlOperatorId, List<int> employeeIds, List<int> statusIds, List<int> priorityIds, List<int> groupIds, int? companyId, bool taskToday);
        Task<ResponseDTO<List<TaskLineSimpleDTO>>> GetCompanyTasks(int wlOperatorId, int companyId, List<int> employeeIds, List<int> statusIds, List<int> priorityIds, List<int> groupIds, bool taskToday, int take);
        /// <summary>
        /// This overload searches by free text instead of the filter lists.
        /// </summary>
        Task<ResponseDTO<List<TaskLineSimpleDTO>>> GetTasks(int wlOperatorId, string search);
        Task<ResponseDTO<TaskLineDTO>> GetTask(int wlOperatorId, int taskId, bool showHTML);
        Task<ResponseDTO<TaskUpdateResponseDTO>> CreateTask(int wlOperatorId, TaskUpdateRequestDTO request);
        Task<ResponseDTO<TaskUpdateResponseDTO>> UpdateTask(int wlOperatorId, TaskUpdateRequestDTO request);
        Task<ResponseDTO> GroupUpdate(int wlOperatorId, TaskGroupUpdateRequestDTO request);
        /// <summary>
        /// These per-task actions return a ResponseDTO without payload, so success is read from the
        /// response alone.
        /// </summary>
        Task<ResponseDTO> DeleteReminder(int wlOperatorId, int taskId);
        Task<ResponseDTO> SetTaskViewed(int wlOperatorId, int taskId);
        Task<ResponseDTO> AddTFSId(int wlOperatorId, int taskId, int tfsId);
        Task<ResponseDTO> CheckTaskExists(int wlOperatorId, int taskId);
    }
}
