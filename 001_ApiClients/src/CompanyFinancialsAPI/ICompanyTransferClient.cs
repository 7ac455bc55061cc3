/*
 * Contract for company transfer info keyed by wloperatorId and companyId. It supports read,
 * create, update, save and delete; the write methods take a CompanyTransferDTO and return one, and
 * delete returns nothing.
 */
using CompanyService.Contracts.DTOs;

namespace ApiClients.CompanyFinancialsAPI;

public interface ICompanyTransferClient
{
    public Task<CompanyTransferDTO> GetCompanyTransferInfo(int wloperatorId, int companyId);
    public Task<CompanyTransferDTO> CreateCompanyTransferInfo(CompanyTransferDTO companyTransferInfo);
    public Task<CompanyTransferDTO> UpdateCompanyTransferInfo(CompanyTransferDTO companyTransferInfo);
    public Task<CompanyTransferDTO> SaveCompanyTransferInfo(CompanyTransferDTO companyTransferInfo);
    public Task DeleteCompanyTransferInfo(int wloperatorId, int companyId);
}
