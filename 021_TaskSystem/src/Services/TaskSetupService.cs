/*
 * Reads, creates and updates an employee's task setup by forwarding each call to the repository.
 * Responses come back unchanged, since the service uses the contract DTO on both sides and does no
 * mapping.
 */
using AutoMapper;
using CommonDTO;
using System;
using System.Threading.Tasks;
using TaskSystem.Interfaces.Repositories;
using TaskSystem.Interfaces.Services;
using TaskSystem.Presentation;
using TaskService.Contracts.DTOs;
namespace TaskSystem.Services
{
    public class TaskSetupService : ITaskSetupService
    {
        private readonly ITaskSetupRepository repository;

        public TaskSetupService(ITaskSetupRepository repository)
        {
            this.repository = repository;
        }
        /// <summary>
        /// The setup is looked up by employee id alone, with no operator id.
        /// </summary>
        public async Task<ResponseDTO<TaskSetupDTO>> GetTaskSetup(int employeeId)
        {
            return await repository.GetTaskSetup(employeeId);
        }
        public async Task<ResponseDTO<TaskSetupDTO>> CreateTaskSetup(TaskSetupDTO taskSetup)
        {
            return await repository.CreateTaskSetup(taskSetup);
        }

        /// <summary>
        /// Create and update take the same DTO type, so the caller picks the method by whether a
        /// setup already exists.
        /// </summary>
        public async Task<ResponseDTO<TaskSetupDTO>> UpdateTaskSetup(TaskSetupDTO taskSetup)
        {
            return await repository.UpdateTaskSetup(taskSetup);
        }
    }
}
