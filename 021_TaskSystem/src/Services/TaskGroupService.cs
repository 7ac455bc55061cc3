/*
 * Returns the task group list for a wlOperatorId by awaiting the group repository and passing its
 * ResponseDTO on unchanged. This is the class's only method, and it adds no caching or filtering.
 */
using System.Threading.Tasks;
using TaskSystem.Interfaces.Repositories;
using TaskSystem.Interfaces.Services;
using System.Collections.Generic;
using CommonDTO;
using System;
using WPFDialogs;
using TaskService.Contracts.Enums;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Services
{
    public class TaskGroupService : ITaskGroupService
    {
        private readonly ITaskGroupRepository repository;

        public TaskGroupService(ITaskGroupRepository repository)
        {
            this.repository = repository;
        }


        public async Task<ResponseDTO<List<TaskGroupSimpleDTO>>> GetTaskGroups(int wlOperatorId)
        {
            return await repository.GetTaskGroups(wlOperatorId);
        }
    }
}
