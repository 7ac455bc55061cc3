/*
 * Connects the task group follower API client to the TaskGroupFollower presentation model. Each
 * call awaits the client once: a failure returns a ResponseDTO carrying the client's Errors, and a
 * success returns the mapped Data. Creating maps the model to EmployeeTaskGroupFollowerDTO before
 * sending, so the mapper needs both directions configured.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using CommonDTO.Extensions;
using EmployeeService.Contracts.DTOs;
using Employees.Presentations;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;

namespace Employees.Services
{
    public class TaskGroupFollowersService : ITaskGroupFollowersService
    {
        private readonly AutoMapper.IMapper mapper;
        private readonly ITaskGroupFollowersClient client;

        public TaskGroupFollowersService(ITaskGroupFollowersClient taskGroupFollowersClient, AutoMapper.IMapper mapper)
        {
            this.client = taskGroupFollowersClient;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<TaskGroupFollower>> CreateTaskGroupFollowers(TaskGroupFollower taskGroupFollower)
        {
            var request = await client.CreateTaskGroupFollowers(mapper.Map<EmployeeTaskGroupFollowerDTO>(taskGroupFollower));
            if (!request.Success)
            {
                return new ResponseDTO<TaskGroupFollower>(request.Errors);
            }
            return new ResponseDTO<TaskGroupFollower>(mapper.Map<TaskGroupFollower>(request.Data));
        }

        /// <summary>
        /// A follower is identified here by employee id plus task group id, not by a record id of
        /// its own. The delete response's Data is mapped and returned the same way as a created
        /// one.
        /// </summary>
        public async Task<ResponseDTO<TaskGroupFollower>> DeleteTaskGroupFollowers(int employeeID, int taskGroupId)
        {
            var request = await client.DeleteTaskGroupFollowers(employeeID, taskGroupId);
            if (!request.Success)
            {
                return new ResponseDTO<TaskGroupFollower>(request.Errors);
            }
            return new ResponseDTO<TaskGroupFollower>(mapper.Map<TaskGroupFollower>(request.Data));
        }

        public async Task<ResponseDTO<List<TaskGroupFollower>>> GetTaskGroupFollowers(int employeeID)
        {
            // Calls the client's GetEmployeeTaskGroupFollowers for the employee and maps the whole
            // list. An empty list in a successful response maps to an empty list.
            var request = await client.GetEmployeeTaskGroupFollowers(employeeID);
            if (!request.Success)
            {
                return new ResponseDTO<List<TaskGroupFollower>>(request.Errors);
            }
            return new ResponseDTO<List<TaskGroupFollower>>(mapper.Map<List<TaskGroupFollower>>(request.Data));
        }
    }
}
