/*
 * Declares calls that fetch a company's information as a DTO and remove the company, both by
 * companyId.
 */
using CommonDTO;
using HubSpotIntegration.Contracts.DTOs;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Services
{
    public interface ICompanyInformationService
    {
        Task<ResponseDTO<CompanyInformationDTO>> GetCompanyInformation(int companyId);
        Task<ResponseDTO> RemoveCompany(int companyId);
    }
}
