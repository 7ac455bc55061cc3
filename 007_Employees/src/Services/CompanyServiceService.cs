/*
 * Reads company data through the company repository and forwards the repository's errors unchanged
 * when a call fails. Location lists are mapped through AutoMapper into the CompanyLocation
 * presentation model. GetCompany returns the repository's CompanyDTO as is, so its callers work
 * with the contract type rather than a presentation model.
 */
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using CommonDTO;
using CompanyService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutoMapper;
using Employees.Presentations;

namespace Employees.Services
{
    public class CompanyServiceService : ICompanyService
    {
        private readonly ICompanyRepositories companyRepositories;
        private readonly IMapper mapper;

        public CompanyServiceService(ICompanyRepositories companyRepositories, IMapper mapper)
        {
            this.companyRepositories = companyRepositories;
            this.mapper = mapper;
        }



        public async Task<ResponseDTO<List<CompanyLocation>>> GetCompanyLocations(int companyID)
        {
            var response = await companyRepositories.GetCompanyLocations(companyID);
            if (!response.Success)
            {
                return new ResponseDTO<List<CompanyLocation>>(response.Errors);
            }
            // The mapper turns the repository's location data into CompanyLocation objects, one
            // per entry.
            return new ResponseDTO<List<CompanyLocation>>(mapper.Map<List<CompanyLocation>>(response.Data));
        }

        public async Task<ResponseDTO<CompanyDTO>> GetCompany(int companyID)
        {
            var response = await companyRepositories.GetCompany(companyID);
            if (!response.Success)
            {
                return new ResponseDTO<CompanyDTO>(response.Errors);
            }
            // No mapping here: the data object from the repository goes straight into the new
            // response.
            return new ResponseDTO<CompanyDTO>(response.Data);
        }




    }
}
