/*
 * Connects the company-followers client to the presentation model CompanyFollowers, using
 * AutoMapper to move between that model and the contract DTOs. Each method awaits one client call.
 * On failure it passes the client's errors back without touching the data. On success it maps the
 * returned data back to CompanyFollowers, or to a list of them. The class keeps nothing beyond the
 * injected client and mapper, so its methods can be called in any order.
 */
using AutoMapper;
using Employees.Presentations;
using Employees.Repositories.Interfaces;
using Employees.Services.Interfaces;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using WpfControls.Layout;
using System;
using CompanyService.Contracts.DTOs;

namespace Employees.Services
{
    public class CompanyFollowersService : ICompanyFollowersService
    {
        private readonly ICompanyFollowersClient companyFollowersClient;
        private readonly IMapper mapper;

        public CompanyFollowersService(ICompanyFollowersClient client, IMapper mapper)
        {
            this.companyFollowersClient = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<CompanyFollowers>> CreateCompanyTaskFollower(CompanyFollowers companyFollower)
        {

            // The model is mapped to EmployeeCompanyFollowerDTO before sending, and the saved
            // follower returned by the client is mapped back.
            var request = await companyFollowersClient.CreateCompanyTaskFollower(mapper.Map<EmployeeCompanyFollowerDTO>(companyFollower));
            if (!request.Success)
            {
                return new ResponseDTO<CompanyFollowers>(request.Errors);
            }
            return new ResponseDTO<CompanyFollowers>(mapper.Map<CompanyFollowers>(request.Data));
        }

        /// <summary>
        /// Sends only the employee and company IDs, and maps back whatever data the client's
        /// response carries.
        /// </summary>
        public async Task<ResponseDTO<CompanyFollowers>> DeleteCompanyTaskFollower(int employeeID, int companyID)
        {
            var request = await companyFollowersClient.DeleteCompanyTaskFollower(employeeID, companyID);
            if (!request.Success)
            {
                return new ResponseDTO<CompanyFollowers>(request.Errors);
            }
            return new ResponseDTO<CompanyFollowers>(mapper.Map<CompanyFollowers>(request.Data));
        }



        public async Task<ResponseDTO<List<CompanyFollowers>>> GetCompanyFollowers(int employeeID)
        {
            // The client method is keyed by the employee ID, so the list holds the followers
            // recorded for that one employee.
            var request = await companyFollowersClient.GetCompanyTaskFollowers(employeeID);
            if (!request.Success)
            {
                return new ResponseDTO<List<CompanyFollowers>>(request.Errors);
            }
            return new ResponseDTO<List<CompanyFollowers>>(mapper.Map<List<CompanyFollowers>>(request.Data));
        }

    }

}
