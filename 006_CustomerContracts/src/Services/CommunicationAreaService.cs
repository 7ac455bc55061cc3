/*
 * Exposes a company's communication areas by delegating to ICommunicationAreaRepository and
 * returning its response, DTOs included, with no mapping or checks.
 */
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public class CommunicationAreaService : ICommunicationAreaService
    {
        private readonly ICommunicationAreaRepository repository;

        public CommunicationAreaService(ICommunicationAreaRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// The repository's response is returned as it is, so success and errors are reported
        /// exactly as the repository set them.
        /// </summary>
        public async Task<ResponseDTO<List<CommunicationAreaDTO>>> GetCommunicationAreas(int companyId)
        {
            return await repository.GetCommunicationAreas(companyId);
        }
    }
}
