/*
 * Wraps IUserLicenseClient for UserLicense rows scoped by wlOperatorId and companyId. Every write
 * and delete also takes an employeeId beside the row. Create and Update map the row to a
 * UserLicenseDTO before the call, and typed replies pass through Map, so the caller receives a new
 * row built from the reply.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiClients.VelroRaAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using VelroRa.Interfaces.Services;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Services
{
    /// <summary>
    /// Maps between the screen's rows and the VelroRa API's DTOs. On failure the client's errors
    /// are passed on and nothing is mapped.
    /// </summary>
    public class UserLicenseService : IUserLicenseService
    {
        private readonly IUserLicenseClient client;
        private readonly IMapper mapper;

        public UserLicenseService(IUserLicenseClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<UserLicense>>> GetUserLicenses(int wlOperatorId, int companyId)
            => Map<List<UserLicense>, List<UserLicenseDTO>>(await client.GetUserLicenses(wlOperatorId, companyId));

        public async Task<ResponseDTO<UserLicense>> CreateUserLicense(int wlOperatorId, int companyId, int employeeId, UserLicense userLicense)
            => Map<UserLicense, UserLicenseDTO>(await client.CreateUserLicense(wlOperatorId, companyId, employeeId, mapper.Map<UserLicenseDTO>(userLicense)));

        public async Task<ResponseDTO<UserLicense>> UpdateUserLicense(int wlOperatorId, int companyId, int employeeId, UserLicense userLicense)
            => Map<UserLicense, UserLicenseDTO>(await client.UpdateUserLicense(wlOperatorId, companyId, employeeId, mapper.Map<UserLicenseDTO>(userLicense)));

        /// <summary>
        /// Delete is keyed by the three ids alone. Since there is nothing to map, the client's
        /// untyped response is returned as it is.
        /// </summary>
        public Task<ResponseDTO> DeleteUserLicense(int wlOperatorId, int companyId, int employeeId)
            => client.DeleteUserLicense(wlOperatorId, companyId, employeeId);

        /// <summary>
        /// Only a reply whose Success is false takes the first branch. Any other reply has its Data
        /// handed to AutoMapper, e.g. a List&lt;UserLicenseDTO&gt; becomes a
        /// List&lt;UserLicense&gt;.
        /// </summary>
        private ResponseDTO<T> Map<T, TSource>(ResponseDTO<TSource> response)
        {
            if (response.Success == false)
                return new ResponseDTO<T>(response.Errors);

            return new ResponseDTO<T>(mapper.Map<T>(response.Data));
        }
    }
}
