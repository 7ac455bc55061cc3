/*
 * Returns locations as presentation CompanyLocation, which the profile maps from the
 * CompanyService DTO, but returns the company itself as a DTO.
 */
using CommonDTO;
using CompanyService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;
using Employees.Presentations;

namespace Employees.Services.Interfaces
{
    public interface ICompanyService
    {
        Task<ResponseDTO<List<CompanyLocation>>> GetCompanyLocations(int companyID);

        Task<ResponseDTO<CompanyDTO>> GetCompany(int companyID);
    }
}
