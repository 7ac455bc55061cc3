/*
 * Service contract returning the mail defaults for an operator as simple DTOs, in the same shape
 * as the repository.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Services
{
    public interface ITaskMailDefaultService
    {
        Task<ResponseDTO<List<TaskMailDefaultSimpleDTO>>> GetMailDefaults(int wlOperatorId);
    }
}
