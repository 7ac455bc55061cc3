/*
 * Wraps the VelroRa customer license client. Each call awaits the client and sends its reply
 * through the private Map helper, which turns CustomerLicenseDTOs into CustomerLicense objects
 * with AutoMapper. Create and update first map the incoming license to a DTO, so data passes
 * through AutoMapper in both directions. Deletion returns the client's task as is.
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
    public class CustomerLicenseService : ICustomerLicenseService
    {
        private readonly ICustomerLicenseClient client;
        private readonly IMapper mapper;

        public CustomerLicenseService(ICustomerLicenseClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<CustomerLicense>>> GetCustomerLicenses(int wlOperatorId)
            => Map<List<CustomerLicense>, List<CustomerLicenseDTO>>(await client.GetCustomerLicenses(wlOperatorId));

        public async Task<ResponseDTO<CustomerLicense>> GetCustomerLicense(int wlOperatorId, int companyId)
            => Map<CustomerLicense, CustomerLicenseDTO>(await client.GetCustomerLicense(wlOperatorId, companyId));

        /// <summary>
        /// The license is mapped to a CustomerLicenseDTO before the call, and the reply's DTO is
        /// mapped back. The caller therefore receives a new object, not the one it passed in.
        /// </summary>
        public async Task<ResponseDTO<CustomerLicense>> CreateCustomerLicenese(int wlOperatorId, int companyId, CustomerLicense customerLicense)
            => Map<CustomerLicense, CustomerLicenseDTO>(await client.CreateCustomerLicenese(wlOperatorId, companyId, mapper.Map<CustomerLicenseDTO>(customerLicense)));

        public async Task<ResponseDTO<CustomerLicense>> UpdateCustomerLicenese(int wlOperatorId, int companyId, CustomerLicense customerLicense)
            => Map<CustomerLicense, CustomerLicenseDTO>(await client.UpdateCustomerLicenese(wlOperatorId, companyId, mapper.Map<CustomerLicenseDTO>(customerLicense)));

        public async Task<ResponseDTO<CustomerLicense>> UpgradeTrialLicense(int wlOperatorId, int companyId)
            => Map<CustomerLicense, CustomerLicenseDTO>(await client.UpgradeTrialLicense(wlOperatorId, companyId));

        /// <summary>
        /// Not async: there is no data to map, so the client's task and its ResponseDTO go straight
        /// back to the caller, errors included.
        /// </summary>
        public Task<ResponseDTO> DeleteCustomerLicense(int wlOperatorId, int companyId)
            => client.DeleteCustomerLicense(wlOperatorId, companyId);

        /// <summary>
        /// Type arguments are given at every call because T appears only in the return type. For
        /// example, a failed license reply becomes a ResponseDTO&lt;CustomerLicense&gt; with no
        /// data.
        /// </summary>
        private ResponseDTO<T> Map<T, TSource>(ResponseDTO<TSource> response)
        {
            if (response.Success == false)
                return new ResponseDTO<T>(response.Errors);

            return new ResponseDTO<T>(mapper.Map<T>(response.Data));
        }
    }
}
