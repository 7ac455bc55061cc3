/*
 * Manages a company's employee-company links: listing goes through the shared client, while
 * create, update and delete go through the private client. Each create or update maps the
 * EmployeeCompany model to an EmployeeCompanyDTO with AutoMapper, sends it, and maps the reply
 * back, so the mapper needs both directions configured. The list result is mapped to a List of
 * EmployeeCompany.
 */
using ApiClients.CompanyServiceAPI;
using AutoMapper;
using CompanyService.Contracts.DTOs;
using EmployeeCompanyAccess.Interfaces.Clients;
using ICompanyClient = EmployeeCompanyAccess.Interfaces.Clients.ICompanyClient;
using EmployeeCompanyAccess.Interfaces.Services;
using EmployeeCompanyAccess.Presentation;
using EmployeeService.Contracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EmployeeCompanyAccess.Services
{
    public class CompanyService : ICompanyService
    {
        private readonly IEmployeeCompanyClient sharedClient;
        private readonly ICompanyClient privateClient;
        private readonly IMapper mapper;

        public CompanyService(IEmployeeCompanyClient sharedClient, ICompanyClient privateClient, IMapper mapper)
        {
            this.sharedClient = sharedClient;
            this.privateClient = privateClient;
            this.mapper = mapper;
        }

        public async Task<List<EmployeeCompany>> GetEmployeeCompanies(int companyId) 
        {
            var result = await sharedClient.GetEmployeeCompanies(companyId);
            return this.mapper.Map<List<EmployeeCompany>>(result);
        }

        public async Task<EmployeeCompany> CreateEmployeeCompany(EmployeeCompany employeeCompany) 
        {
            var result = await privateClient.CreateEmployeeCompany(this.mapper.Map<EmployeeCompanyDTO>(employeeCompany));
            return this.mapper.Map<EmployeeCompany>(result);
        }

        public async Task<EmployeeCompany> UpdateEmployeeCompany(EmployeeCompany employeeCompany)
        {
            var result = await privateClient.UpdateEmployeeCompany(this.mapper.Map<EmployeeCompanyDTO>(employeeCompany));
            return this.mapper.Map<EmployeeCompany>(result);
        }

        /// <summary>
        /// Delete needs both the company id and the link id, and passes no result back to the
        /// caller.
        /// </summary>
        public async Task DeleteEmployeeCompany(int companyId, int employeeCompanyId) 
        {
            await privateClient.DeleteEmployeeCompany(companyId, employeeCompanyId);
        }

    }
}
