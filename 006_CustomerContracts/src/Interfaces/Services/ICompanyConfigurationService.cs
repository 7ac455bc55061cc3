/*
 * The service-side counterpart of the company configuration repository's create, read, update and
 * delete calls. It takes and returns the CompanyConfiguration model instead of its DTO, and it has
 * no invoice group calls.
 */
using CommonDTO;
using CustomerContracts.Model;
using System.Threading.Tasks;

namespace CustomerContracts.Interfaces.Services
{
    public interface ICompanyConfigurationService
    {
        Task<ResponseDTO<CompanyConfiguration>> GetCompanyConfiguration(int companyId);
        Task<ResponseDTO<CompanyConfiguration>> CreateCompanyConfiguration(int companyId, CompanyConfiguration companyConfiguration);
        Task<ResponseDTO<CompanyConfiguration>> UpdateCompanyConfiguration(int companyId, CompanyConfiguration companyConfiguration);
        Task<ResponseDTO> DeleteCompanyConfiguration(int companyId);
    }
}
