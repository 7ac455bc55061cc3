/*
 * Exposes the list of task priorities by returning the repository's response unchanged.
 */
using AutoMapper;
using CommonDTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Interfaces.Repositories;
using TaskSystem.Interfaces.Services;

namespace TaskSystem.Services
{
    public class TaskPriorityService : ITaskPriorityService
    {
        private readonly ITaskPriorityRepository repository;
        public TaskPriorityService(ITaskPriorityRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Takes no operator id, so every caller receives the same priority list.
        /// </summary>
        public async Task<ResponseDTO<List<TaskPrioritySimpleDTO>>> GetPriorities()
        {
            return await repository.GetPriorities();
        }
    }
}
