/*
 * Converts between presentation TaskItem objects and the service's TaskItemDTO around each
 * repository call. On failure the repository's Errors are copied into a new response and Data is
 * dropped; on success Data is mapped with AutoMapper into the other model.
 */
using AutoMapper;
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskSystem.Interfaces.Repositories;
using TaskSystem.Interfaces.Services;
using TaskSystem.Presentation;

namespace TaskSystem.Services
{
    public class TaskItemService : ITaskItemService
    {
        private readonly ITaskItemRepository repository;
        private readonly IMapper mapper;

        public TaskItemService(ITaskItemRepository repository,
                               IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<TaskItem>>> GetTaskItems(int wlOperatorId,
                                                                    int taskId,
                                                                    bool getHtml)
        {
            var response = await repository.GetTaskItems(wlOperatorId, taskId, getHtml);

            // Only Errors is carried over here, so any other detail the failed response holds is
            // not passed back.
            if (!response.Success)
            {
                return new ResponseDTO<List<TaskItem>>(response.Errors);
            }

            // Data is mapped as a whole list, so with three returned DTOs the caller gets three
            // TaskItem objects in the same order.
            return new ResponseDTO<List<TaskItem>>(mapper.Map<List<TaskItem>>(response.Data));
        }

        public async Task<ResponseDTO<TaskItem>> CreateTaskItem(int wlOperatorId,
                                                                 TaskItem taskItem)
        {
            // The item is mapped to the contract DTO before sending, so fields without a mapping
            // are not sent.
            var response = await repository.CreateTaskItem(wlOperatorId, mapper.Map<TaskService.Contracts.DTOs.TaskItemDTO>(taskItem));

            if (!response.Success)
            {
                return new ResponseDTO<TaskItem>(response.Errors);
            }

            return new ResponseDTO<TaskItem>(mapper.Map<TaskItem>(response.Data)); 
        }

        public async Task<ResponseDTO<TaskItem>> UpdateTaskItem(int wlOperatorId,
                                                                 TaskItem taskItem)
        {
            var response = await repository.UpdateTaskItem(wlOperatorId, mapper.Map<TaskService.Contracts.DTOs.TaskItemDTO>(taskItem));

            if (!response.Success)
            {
                return new ResponseDTO<TaskItem>(response.Errors);
            }

            // The returned item is the service's copy after the update, not the object that was
            // passed in.
            return new ResponseDTO<TaskItem>(mapper.Map<TaskItem>(response.Data));
        }
    }
}
