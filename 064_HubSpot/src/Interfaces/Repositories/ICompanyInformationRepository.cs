/*
 * Declares asynchronous calls that fetch a company's information and remove the company, both
 * keyed by companyId.
 */
using CommonDTO;
using HubSpotIntegration.Contracts.DTOs;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Repositories
{
    public interface ICompanyInformationRepository
    {
        Task<ResponseDTO<CompanyInformationDTO>> GetCompanyInformation(int companyId);
        Task<ResponseDTO> RemoveCompany(int companyId);
    }
}
