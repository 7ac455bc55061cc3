/*
 * Declares data access for per-company configuration records, each call keyed by company id and
 * answering in a ResponseDTO, plus a lookup of invoice groups.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using CustomerContracts.Contracts.DTOs;

namespace CustomerContracts.Interfaces.Repositories
{
    public interface ICompanyConfigurationRepository
    {
        Task<ResponseDTO<CompanyConfigurationDTO>> GetCompanyConfiguration(int companyId);
        Task<ResponseDTO<CompanyConfigurationDTO>> CreateCompanyConfiguration(int companyId, CompanyConfigurationDTO companyConfiguration);
        Task<ResponseDTO<CompanyConfigurationDTO>> UpdateCompanyConfiguration(int companyId, CompanyConfigurationDTO companyConfiguration);
        Task<ResponseDTO> DeleteCompanyConfiguration(int companyId);
        /// <summary>
        /// Unlike the other members, this returns a bare list with no ResponseDTO, so a failure has
        /// no status wrapper to come back through.
        /// </summary>
        Task<List<InvoiceGroupDTO>> GetInvoiceGroups();
        /// <summary>
        /// The configurations of the operator's companies that are in the given invoice group.
        /// </summary>
        Task<ResponseDTO<List<CompanyConfigurationDTO>>> GetCompanyConfigurationsGroup(int wlOperatorId, int invoiceGroupId);
    }
}
