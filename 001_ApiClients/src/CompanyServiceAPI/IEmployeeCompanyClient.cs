/*
 * Contract for listing one company's EmployeeCompanyDTO entries, which may be null.
 */
using CompanyService.Contracts.DTOs;

namespace ApiClients.CompanyServiceAPI
{
    public interface IEmployeeCompanyClient
    {
        Task<List<EmployeeCompanyDTO>?> GetEmployeeCompanies(int companyId);
    }
}
