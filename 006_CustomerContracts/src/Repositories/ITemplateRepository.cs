/*
 * Declares template storage for communication areas: a list and a single fetch by operator, create
 * and update that take a DTO and return one, and delete by operator and id. The single fetch and
 * the delete need both keys.
 */
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public interface ITemplateRepository
    {
        Task<ResponseDTO<List<CommunicationAreaTemplateDTO>>> GetTemplates(int wlOperatorId);
        Task<ResponseDTO<CommunicationAreaTemplateDTO>> GetTemplate(int wlOperatorId, int id);
        Task<ResponseDTO<CommunicationAreaTemplateDTO>> CreateTemplate(CommunicationAreaTemplateDTO template);
        Task<ResponseDTO<CommunicationAreaTemplateDTO>> UpdateTemplate(CommunicationAreaTemplateDTO template);
        Task<ResponseDTO> DeleteTemplate(int wlOperatorId, int id);
    }
}
