/*
 * Repository contract that loads the mail default entries for an operator as simple DTOs in a
 * ResponseDTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Repositories
{
    public interface ITaskMailDefaultRepository
    {
        Task<ResponseDTO<List<TaskMailDefaultSimpleDTO>>> GetMailDefaults(int wlOperatorId);
    }
}
