/*
 * Sits between the presentation layer and the task line repository. Query methods forward their
 * filters unchanged, return the repository's Errors on failure and otherwise map DTOs to
 * TaskLineSimple or TaskLine. Create and update wrap the task and its comments in a
 * TaskUpdateRequestDTO before sending. The remaining operations pass the repository's ResponseDTO
 * straight through without mapping.
 */
using AutoMapper;
using CommonDTO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Interfaces.Repositories;
using TaskSystem.Interfaces.Services;
using TaskSystem.Models;
using TaskSystem.Presentation;

namespace TaskSystem.Services
{
    public class TaskLineService : ITaskLineService
    {
        private readonly ITaskLineRepository repository;
        private readonly IMapper mapper;

        public TaskLineService(ITaskLineRepository repository,
                               IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<TaskLineSimple>>> GetTasks(int wlOperatorId,
                                                                       List<int> employeeIds,
                                                                       List<int> statusIds,
                                                                       List<int> priorityIds,
                                                                       List<int> groupIds,
                                                                       int? companyId,
                                                                       bool taskToday)
        {
            // Filter lists and the nullable company id go to the repository as given, so how null
            // or empty lists are treated is decided there.
            var response = await repository.GetTasks(wlOperatorId, employeeIds, statusIds, priorityIds, groupIds, companyId, taskToday);

            // A failed response keeps only its Errors; a null Data on success would reach the
            // mapper as is.
            if (!response.Success)
            {
                return new ResponseDTO<List<TaskLineSimple>>(response.Errors);
            }

            return new ResponseDTO<List<TaskLineSimple>>(mapper.Map<List<TaskLineSimple>>(response.Data));
        }

        public async Task<ResponseDTO<List<TaskLineSimple>>> GetCompanyTasks(int wlOperatorId,
                                                                              int companyId,
                                                                              List<int> employeeIds,
                                                                              List<int> statusIds,
                                                                              List<int> priorityIds,
                                                                              List<int> groupIds,
                                                                              bool taskToday,
                                                                              int take)
        {
            // Differs from GetTasks in taking a required company id and a take count, both
            // forwarded unchanged.
            var response = await repository.GetCompanyTasks(wlOperatorId, companyId, employeeIds, statusIds, priorityIds, groupIds, taskToday, take);

            if (!response.Success)
            {
                return new ResponseDTO<List<TaskLineSimple>>(response.Errors);
            }

            return new ResponseDTO<List<TaskLineSimple>>(mapper.Map<List<TaskLineSimple>>(response.Data));
        }

        /// <summary>
        /// A free-text search overload that, unlike the filtered queries, reorders the result
        /// before returning it.
        /// </summary>
        public async Task<ResponseDTO<List<TaskLineSimple>>> GetTasks(int wlOperatorId,
                                                                      string search)
        {
            var response = await repository.GetTasks(wlOperatorId, search);

            if (!response.Success)
            {
                return new ResponseDTO<List<TaskLineSimple>>(response.Errors);
            }

            // OrderBy is stable, so tasks of the same employee keep the repository's order; for
            // example B1, A1, B2 becomes A1, B1, B2.
            var res = new List<TaskLineSimple>(mapper.Map<List<TaskLineSimple>>(response.Data)
                                                      .OrderBy(x => x.EmployeeName));

            return new ResponseDTO<List<TaskLineSimple>>(res);
        }

        public async Task<ResponseDTO<TaskLine>> GetTask(int wlOperatorId,
                                                         int taskId,
                                                         bool showHTML)
        {
            // showHTML is forwarded unchanged, so the service decides the form in which rich text
            // is returned.
            var response = await repository.GetTask(wlOperatorId, taskId, showHTML);

            if (!response.Success)
            {
                return new ResponseDTO<TaskLine>(response.Errors);
            }

            return new ResponseDTO<TaskLine>(mapper.Map<TaskLine>(response.Data));
        }

        /// <summary>
        /// The task and its comments travel together in one request, so the new task and its
        /// initial comments are saved in a single call.
        /// </summary>
        public async Task<ResponseDTO<TaskUpdateResponse>> CreateTask(int wlOperatorId, 
                                                                       TaskLine task,
                                                                       List<TaskItem> comments)
        {
            TaskUpdateRequestDTO request = new TaskUpdateRequestDTO
            {
                Task = mapper.Map<TaskLineDTO>(task),
                Comments = mapper.Map<List<TaskItemDTO>>(comments)
            };

            var response = await repository.CreateTask(wlOperatorId, request);

            if (!response.Success)
            {
                return new ResponseDTO<TaskUpdateResponse>(response.Errors);
            }

            // The reply is mapped to TaskUpdateResponse, so the caller sees only the fields that
            // mapping supplies.
            return new ResponseDTO<TaskUpdateResponse>(mapper.Map<TaskUpdateResponse>(response.Data));
        }

        public async Task<ResponseDTO<TaskUpdateResponse>> UpdateTask(int wlOperatorId, 
                                                                       TaskLine task,
                                                                       List<TaskItem> comments,
                                                                       bool updateDescription)
        {
            var mappedTask = mapper.Map<TaskLineDTO>(task);

            // The flag is set after mapping because TaskLine does not supply it, which lets a
            // caller update a task without touching its description.
            mappedTask.UpdateDescription = updateDescription;

            TaskUpdateRequestDTO request = new TaskUpdateRequestDTO
            {
                Task = mappedTask,
                Comments = mapper.Map<List<TaskItemDTO>>(comments)    
            };

            // Uses the same request shape as CreateTask, so the two differ only in the repository
            // call and the flag above.
            var response = await repository.UpdateTask(wlOperatorId, request);

            if (!response.Success)
            {
                return new ResponseDTO<TaskUpdateResponse>(response.Errors);
            }

            return new ResponseDTO<TaskUpdateResponse>(mapper.Map<TaskUpdateResponse>(response.Data));
        }

        /// <summary>
        /// This and the following methods return the repository's ResponseDTO unchanged, with no
        /// mapping and no error handling of their own.
        /// </summary>
        public async Task<ResponseDTO> GroupUpdate(int wlOperatorId,
                                                   TaskGroupUpdateRequestDTO request)
        {
            return await repository.GroupUpdate(wlOperatorId, request);
        }

        public async Task<ResponseDTO> DeleteReminder(int wlOperatorId,
                                                       int taskId)
        {
            return await repository.DeleteReminder(wlOperatorId, taskId);
        }

        public async Task<ResponseDTO> SetTaskViewed(int wlOperatorId,
                                                      int taskId)
        {
            return await repository.SetTaskViewed(wlOperatorId, taskId);
        }

        /// <summary>
        /// tfsId is passed through to be attached to the task; its meaning is defined by the
        /// service behind the repository.
        /// </summary>
        public async Task<ResponseDTO> AddTFSId(int wlOperatorId,
                                                int taskId,
                                                int tfsId)
        {
            return await repository.AddTFSId(wlOperatorId, taskId, tfsId);
        }

        public async Task<ResponseDTO> CheckTaskExists(int wlOperatorId,
                                                        int taskId)
        {
            // The result is a plain ResponseDTO, so whether the task exists is read from its
            // Success and Errors rather than from a typed value.
            return await repository.CheckTaskExists(wlOperatorId, taskId);
        }
    }
}
