/*
 * Contract for a company's anonymous inbound calls data: reading it, updating it from a DTO, and
 * reading its DataHistoryDTO history. Each result is wrapped in ResponseDTO and may be null.
 */
using CommonDTO;
using CompanyService.Contracts.DTOs;
using ErpService.Contracts.DTO;

namespace ApiClients.CompanyServiceAPI
{
    public interface ICompanyAnonymousCallsClient
    {
        Task<ResponseDTO<CompanyAnonymousInboundCallsDTO?>> GetCompanyAnonymousCalls(int companyId);
        Task<ResponseDTO<CompanyAnonymousInboundCallsDTO?>> UpdateCompanyAnonymousCalls(CompanyAnonymousInboundCallsDTO companyAnonymousInboundCallsDTO);
        Task<ResponseDTO<List<DataHistoryDTO>?>> GetCompanyAnonymousCallsHistory(int companyId);
    }



}
