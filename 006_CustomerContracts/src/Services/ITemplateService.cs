/*
 * Declares template operations on CommunicationAreaTemplate models, matching the repository's
 * list, fetch, create, update and delete, where the repository works with the DTO. Fetching or
 * deleting one template needs both the operator and the id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;

namespace CustomerContracts.Services
{
    public interface ITemplateService
    {
        Task<ResponseDTO<List<CommunicationAreaTemplate>>> GetTemplates(int wlOperatorId);
        Task<ResponseDTO<CommunicationAreaTemplate>> GetTemplate(int wlOperatorId, int id);
        Task<ResponseDTO<CommunicationAreaTemplate>> CreateTemplate(CommunicationAreaTemplate template);
        Task<ResponseDTO<CommunicationAreaTemplate>> UpdateTemplate(CommunicationAreaTemplate template);
        Task<ResponseDTO> DeleteTemplate(int wlOperatorId, int id);
    }
}
