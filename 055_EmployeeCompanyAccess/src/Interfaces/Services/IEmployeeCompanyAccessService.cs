/*
 * Declares two services. ICompanyService lists, creates, updates and deletes the presentation
 * EmployeeCompany records of one company. IEmployeeService returns a company's employees as
 * nullable-id/name pairs.
 */
using EmployeeCompanyAccess.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EmployeeCompanyAccess.Interfaces.Services;

public interface ICompanyService
{
    Task<List<EmployeeCompany>> GetEmployeeCompanies(int companyId);
    Task<EmployeeCompany> CreateEmployeeCompany(EmployeeCompany employeeCompany);
    Task<EmployeeCompany> UpdateEmployeeCompany(EmployeeCompany employeeCompany);
    Task DeleteEmployeeCompany(int companyId, int employeeCompanyId);
}

public interface IEmployeeService
{
    Task<List<KeyValuePair<int?, string>>> GetEmployees(int companyId);
}
