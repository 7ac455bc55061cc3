/*
 * Declares one call that lists a company's communication areas as DTOs inside a ResponseDTO.
 */
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public interface ICommunicationAreaService
    {
        Task<ResponseDTO<List<CommunicationAreaDTO>>> GetCommunicationAreas(int companyId);
    }
}
