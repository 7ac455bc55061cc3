/*
 * Contract for company-to-Cloud-Factory mappings scoped by wlOperatorId. It covers listing all of
 * an operator's mappings, fetching or deleting one by companyId, and creating or updating from a
 * mapping DTO. Results are wrapped in ResponseDTO and may carry null.
 */
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;

namespace ApiClients.CloudFactoryAPI.Interfaces;

public interface ICompanyCloudFactoryMappingClient
{
    public Task<ResponseDTO<List<CompanyCloudFactoryMappingDTO>?>> GetCompanyMappings(int wlOperatorId);
    public Task<ResponseDTO<CompanyCloudFactoryMappingDTO?>> GetCompanyMapping(int wlOperatorId, int companyId);
    public Task<ResponseDTO<CompanyCloudFactoryMappingDTO?>> CreateCompanyMapping(int wlOperatorId, CompanyCloudFactoryMappingDTO mapping);
    public Task<ResponseDTO<CompanyCloudFactoryMappingDTO?>> UpdateCompanyMapping(int wlOperatorId, CompanyCloudFactoryMappingDTO mapping);
    public Task<ResponseDTO> DeleteCompanyMapping(int wlOperatorId, int companyId);
}
