/*
 * Exposes the list of task statuses by returning the repository's response unchanged.
 */
using AutoMapper;
using CommonDTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;
using TaskSystem.Interfaces.Repositories;
using TaskSystem.Interfaces.Services;
using TaskSystem.Presentation;

namespace TaskSystem.Services
{
    public class TaskStatusService : ITaskStatusService
    {
        private readonly ITaskStatusRepository repository;
        public TaskStatusService(ITaskStatusRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Takes no arguments, so the status list does not depend on operator or employee.
        /// </summary>
        public async Task<ResponseDTO<List<TaskStatusSimpleDTO>>> GetStatuses()
        {
            return await repository.GetStatuses();
        }
    }
}
