/*
 * Loads employee state records through the API client and maps them with AutoMapper to the
 * notifying EmployeeState presentation type. All three methods follow one pattern: await the
 * client, return its errors unchanged in a new ResponseDTO on failure, otherwise map the returned
 * list.
 */
#region

using ApiClients.EmployeeStateAPI;
using AutoMapper;
using EmployeeStateWPF.Interfaces.Services;
using EmployeeStateWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;

#endregion

namespace EmployeeStateWPF.Services
{
    public class EmployeeStateService : IEmployeeStateService
    {
        private readonly IEmployeeStateClient client;
        private readonly IMapper mapper;

        public EmployeeStateService(IEmployeeStateClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }
        /// <summary>
        /// Calls the client's active-states endpoint; which records count as active is decided by
        /// that client, not here.
        /// </summary>
        public async Task<ResponseDTO<List< EmployeeState>>> GetActiveEmployeeStates(int companyId)
        {
            var response = await client.GetActiveEmployeeStates(companyId);
            // On failure no mapping is attempted, so the result carries only the errors.
            if (!response.Success)
            {
                return new ResponseDTO<List< EmployeeState>>(response.Errors);
            }

            return new ResponseDTO<List< EmployeeState>>(mapper.Map<List< EmployeeState>>(response.Data));
        }

        public async Task<ResponseDTO<List< EmployeeState>>> GetEmployeeStates(int companyId)
        {
            var response = await client.GetEmployeeStates(companyId);
            if (!response.Success)
            {
                return new ResponseDTO<List< EmployeeState>>(response.Errors);
            }

            return new ResponseDTO<List< EmployeeState>>(mapper.Map<List< EmployeeState>>(response.Data));
        }

        /// <summary>
        /// Same as the company-wide overload but narrowed to one employee; the list view model
        /// picks this one when an employee filter is set.
        /// </summary>
        public async Task<ResponseDTO<List< EmployeeState>>> GetEmployeeStates(int companyId, int employeeId)
        {
            var response = await client.GetEmployeeStates(companyId, employeeId);
            if (!response.Success)
            {
                return new ResponseDTO<List< EmployeeState>>(response.Errors);
            }

            return new ResponseDTO<List< EmployeeState>>(mapper.Map<List< EmployeeState>>(response.Data));
        }
    }
}
