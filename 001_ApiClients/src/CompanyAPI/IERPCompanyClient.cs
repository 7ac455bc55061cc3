/*
 * Contract for ERP company reads: companies per wlOperatorId with or without closed ones, active
 * companies, and one company's active employees, contact persons and locations.
 */
using ErpService.Contracts.DTO;

namespace ApiClients.CompanyAPI
{
    public interface IERPCompanyClient
    {
        Task<List<CompanyDTO>> GetCompanies(int wlOperatorId, bool showClosed);
        Task<List<CompanyDTO>> GetActiveCompanies(int wloperatorID);
        Task<List<EmployeeDTO>> GetActiveEmployees(int companyID);
        Task<List<ContactPersonDTO>> GetContactPersons(int companyID);

    
        Task<List<CompanyLocationDTO>> GetCompanyLocations(int companyID);

    }
}
