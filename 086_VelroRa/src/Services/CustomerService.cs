/*
 * Wraps the VelroRa customer client. Reads, create and update await the client and pass the reply
 * through the private Map helper, which uses AutoMapper to turn CustomerDTOs into Customer
 * objects. Create and update send only the WL operator and company ids. Closing and deleting
 * return the client's task as is.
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
    public class CustomerService : ICustomerService
    {
        private readonly ICustomerClient client;
        private readonly IMapper mapper;

        public CustomerService(ICustomerClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Customer>>> GetCustomers(int wlOperatorId)
            => Map<List<Customer>, List<CustomerDTO>>(await client.GetCustomers(wlOperatorId));

        public async Task<ResponseDTO<Customer>> GetCustomer(int wlOperatorId, int companyId)
            => Map<Customer, CustomerDTO>(await client.GetCustomer(wlOperatorId, companyId));

        public async Task<ResponseDTO<Customer>> CreateCustomer(int wlOperatorId, int companyId)
            => Map<Customer, CustomerDTO>(await client.CreateCustomer(wlOperatorId, companyId));

        public async Task<ResponseDTO<Customer>> UpdateCustomer(int wlOperatorId, int companyId)
            => Map<Customer, CustomerDTO>(await client.UpdateCustomer(wlOperatorId, companyId));

        /// <summary>
        /// Not async: with no data to map, the client's ResponseDTO reaches the caller unchanged,
        /// and closeDate may be null.
        /// </summary>
        public Task<ResponseDTO> SetCloseCustomer(int wlOperatorId, int companyId, DateTime? closeDate)
            => client.SetCloseCustomer(wlOperatorId, companyId, closeDate);

        public Task<ResponseDTO> DeleteCustomer(int wlOperatorId, int companyId)
            => client.DeleteCustomer(wlOperatorId, companyId);

        /// <summary>
        /// T is spelled out at each call because it appears only in the return type and cannot be
        /// inferred from the reply argument.
        /// </summary>
        private ResponseDTO<T> Map<T, TSource>(ResponseDTO<TSource> response)
        {
            if (response.Success == false)
                return new ResponseDTO<T>(response.Errors);

            return new ResponseDTO<T>(mapper.Map<T>(response.Data));
        }
    }
}
