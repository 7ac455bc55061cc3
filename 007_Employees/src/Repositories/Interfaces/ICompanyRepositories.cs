/*
 * Reads company data by company id using CompanyService contract DTOs wrapped in ResponseDTO.
 */
using CommonDTO;
using CompanyService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Repositories.Interfaces
{
    public interface ICompanyRepositories
    {
        Task<ResponseDTO<List<CompanyLocationDTO>>> GetCompanyLocations(int companyID);

        Task<ResponseDTO<CompanyDTO>> GetCompany(int companyID);
    }
}
