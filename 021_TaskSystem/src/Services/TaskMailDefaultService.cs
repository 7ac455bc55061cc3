/*
 * Passes an operator's default mail settings from the repository to callers unchanged; the
 * injected repository is its only state.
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
    public class TaskMailDefaultService : ITaskMailDefaultService
    {
        private readonly ITaskMailDefaultRepository repository;
        public TaskMailDefaultService(ITaskMailDefaultRepository repository)
        {
            this.repository = repository;
        }
        public async Task<ResponseDTO<List<TaskMailDefaultSimpleDTO>>> GetMailDefaults(int wlOperatorId)
        {
            // The repository's response, including any errors, is returned as is with no mapping.
            return await repository.GetMailDefaults(wlOperatorId);
        }
    }
}
