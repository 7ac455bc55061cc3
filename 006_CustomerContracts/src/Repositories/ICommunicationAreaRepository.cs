/*
 * Declares the read of all communication areas of one company, wrapped in a ResponseDTO.
 */
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public interface ICommunicationAreaRepository
    {
        Task<ResponseDTO<List<CommunicationAreaDTO>>> GetCommunicationAreas(int companyId);
    }
}
