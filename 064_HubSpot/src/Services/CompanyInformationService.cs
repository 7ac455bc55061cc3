/*
 * Passes company information reads and removals straight to the repository. It does no mapping, so
 * callers get the contract DTO.
 */
using CommonDTO;
using HubSpot.Interfaces.Repositories;
using HubSpot.Interfaces.Services;
using HubSpotIntegration.Contracts.DTOs;
using System.Threading.Tasks;

namespace HubSpot.Services
{
    public class CompanyInformationService : ICompanyInformationService
    {
        private readonly ICompanyInformationRepository repository;

        public CompanyInformationService(ICompanyInformationRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Not async: the repository's task is returned directly and awaited by the caller.
        /// </summary>
        public Task<ResponseDTO<CompanyInformationDTO>> GetCompanyInformation(int companyId)
        {
            return repository.GetCompanyInformation(companyId);
        }

        public async Task<ResponseDTO> RemoveCompany(int companyId)
        {
            return await repository.RemoveCompany(companyId);
        }
    }
}
