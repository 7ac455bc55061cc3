/*
 * Maps task groups and per-employee task setup between the task client's DTOs and presentation
 * models. Unlike the other services, these methods return bare models rather than ResponseDTO
 * envelopes and never check a Success flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using Employees.Presentations;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using RoleSystem;
using TaskService.Contracts.DTOs;

namespace Employees.Services
{
    public class TaskService : ITaskService
    {
        private readonly ITaskClient taskClient;
        private readonly AutoMapper.IMapper mapper;

        public TaskService(ITaskClient taskClient, AutoMapper.IMapper mapper)
        {
            this.taskClient = taskClient;
            this.mapper = mapper;
        }

        public async Task<List<TaskGroup>> GetTaskGroup(int wlOperatorId)
        {
            var response = await taskClient.GetTaskGroups(wlOperatorId);
            return mapper.Map<List<TaskGroup>>(response.Data);
        }

        public async Task<TaskSetup> GetTaskSetup(int employeeId)
        {
            try
            {
                var response = await taskClient.GetTaskSetup(employeeId);
                return mapper.Map<TaskSetup>(response.Data);
            }
            catch (ApiException e)
            {
                // A 400 status from GetTaskSetup yields null, so callers must handle a missing
                // setup. Any other status is rethrown with throw; which keeps the original stack
                // trace.
                if (e.StatusCode == 400)
                {
                    return null;
                }

                throw;
            }

        }

        public async Task<TaskSetup> CreateTaskSetup(TaskSetup taskSetup)
        {
            var response = await taskClient.CreateTaskSetup(mapper.Map<TaskSetupDTO>(taskSetup));
            return mapper.Map<TaskSetup>(response.Data);
        }

        /// <summary>
        /// Returns a new model mapped from the server's response rather than the setup that was
        /// passed in.
        /// </summary>
        public async Task<TaskSetup> UpdateTaskSetup(TaskSetup taskSetup)
        {
            var response = await taskClient.UpdateTaskSetup(mapper.Map<TaskSetupDTO>(taskSetup));
            return mapper.Map<TaskSetup>(response.Data);
        }
    }
}
