/*
 * Declares asynchronous create, read, update and delete calls for a CompanyQuotaDTO; every call
 * takes a wlOperatorId, and results come in ResponseDTO wrappers.
 */
using System.Threading.Tasks;
using CommonDTO;
using SMSGateway.Contracts.DTOs;
using static SMSGateway.Contracts.EndPoints.CompanyQuotaEndPoints;

namespace ApiClients.SMSGatewayAPI.Interfaces
{
    public interface ICompanyQuotaClient
    {
        Task<ResponseDTO<CompanyQuotaDTO>> GetCompanyQuota(int wlOperatorId, int companyId);
        Task<ResponseDTO<CompanyQuotaDTO>> CreateCompanyQuota(int wlOperatorId, CompanyQuotaDTO companyQuota);
        Task<ResponseDTO<CompanyQuotaDTO>> UpdateCompanyQuota(int wlOperatorId, CompanyQuotaDTO companyQuota);
        /// <summary>
        /// Removal is addressed by company id alone, not by a CompanyQuotaDTO, and returns the
        /// untyped ResponseDTO.
        /// </summary>
        Task<ResponseDTO> DeleteCompanyQuota(int wlOperatorId, int companyId);
    }
}
