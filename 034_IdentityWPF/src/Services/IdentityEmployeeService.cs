/*
 * Fetches and exports active employees that are not closed and not yet in Identity, for an
 * operator and an optional company, through an employee repository. The list is mapped to
 * presentation objects with AutoMapper, and the export stream is passed back unchanged.
 */
using AutoMapper;
using IdentityService.DTO;
using IdentityWPF.Presentations;
using IdentityWPF.Repositories.Interfaces;
using IdentityWPF.Services.Interfaces;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace IdentityWPF.Services
{
    public class IdentityEmployeeService : IIdentityEmployeeService
    {

        private readonly IIdentityEmployeeRepository repository;

        private readonly IMapper mapper;

        public IdentityEmployeeService(IIdentityEmployeeRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<List<EmployeeWithCompany>> GetActiveEmployeesNotClosedNotInIdentity(int wlOperatorId, int? companyId)
        {
            List<IdentityService.DTO.EmployeeWithCompanyDTO> resposne =
                await repository.GetActiveEmployeesNotClosedNotInIdentity(wlOperatorId, companyId);

            return mapper.Map<List<EmployeeWithCompany>>(resposne);
        }


        /// <summary>
        /// Not async: the repository's task is returned directly, so the stream is whatever the
        /// repository produced.
        /// </summary>
        public Task<MemoryStream> ExportActiveEmployeesNotClosedNotInIdentity(int wlOperatorId, int? companyId)
        {
            return repository.ExportActiveEmployeesNotClosedNotInIdentity(wlOperatorId, companyId);
        }
    }
}
