/*
 * Contract for company-service reads: companies per wlOperatorId, optionally active only, one
 * company's details, and its locations and location numbers. The last two return bare lists.
 */
using CommonDTO;
using CompanyService.Contracts.DTOs;

namespace ApiClients.CompanyServiceAPI
{
    public interface ICompanyClient
    {
        Task<ResponseDTO<List<CompanySimpleDTO>?>> GetCompanies(int wlOperatorId, bool activeOnly);
        Task<ResponseDTO<CompanyDetailDTO?>> GetCompanyDetails(int companyId);
        Task<List<CompanyLocationSimpleDTO>> GetLocationsSimple(int company);
        Task<List<CompanyLocationNumberDTO>> GetLocationNumbersByCompany(int company);
    }
}
