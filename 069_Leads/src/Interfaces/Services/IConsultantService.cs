/*
 * Async create, read, update and delete of consultants, every call scoped by operator id and
 * answered with a ResponseDTO; deletes carry no payload.
 */
using CommonDTO;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface IConsultantService
    {
        Task<ResponseDTO<List<Consultant>>> GetConsultants(int wlOperatorId);
        Task<ResponseDTO<Consultant>> CreateConsultant(int wlOperatorId, Consultant consultant);
        Task<ResponseDTO<Consultant>> UpdateConsultant(int wlOperatorId, Consultant consultant);
        Task<ResponseDTO> DeleteConsultant(int wlOperatorId, int id);
    }
}
