/*
 * Declares the remote create, update and delete calls for employee-company records exchanged as
 * EmployeeCompanyDTO; delete identifies the record by company id and its own id.
 */
using CompanyService.Contracts.DTOs;
using System.Threading.Tasks;

namespace EmployeeCompanyAccess.Interfaces.Clients;

public interface ICompanyClient
{
    Task<EmployeeCompanyDTO> CreateEmployeeCompany(EmployeeCompanyDTO employeeCompany);
    Task<EmployeeCompanyDTO> UpdateEmployeeCompany(EmployeeCompanyDTO employeeCompany);
    Task DeleteEmployeeCompany(int companyId, int employeeCompanyId);
}
