/*
 * Wraps the employee-signer API client for one operator. It lists all signers, fetches one by id,
 * creates, updates and deletes. Each typed call awaits the client; when it reports failure, a new
 * response holding only the errors is returned, and otherwise the returned DTO data is mapped to
 * EmployeeSigner models. Unlike the other services, create and update pass the operator id
 * separately alongside the mapped EmployeeSignerDTO. Delete returns the client's response
 * unchanged.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using AutoMapper;

using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using OfferSystem.Contracts.DTOs;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;

namespace OfferSystem.Services
{
    public class EmployeeSignerService : IEmployeeSignerService
    {
        private readonly IEmployeeSignerClient client;
        private readonly IMapper mapper;

        public EmployeeSignerService(
            IEmployeeSignerClient client,
            IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<EmployeeSigner>>> GetEmployeeSigners(int wlOperatorId)
        {
            var response = await client.GetEmployeeSigners(wlOperatorId);
            // When the list call fails, it yields an errors-only response, and no mapping is
            // attempted on its data.
            if (!response.Success)
            {
                return new ResponseDTO<List<EmployeeSigner>>(response.Errors);
            }

            return new ResponseDTO<List<EmployeeSigner>>(
                data: mapper.Map<List<EmployeeSigner>>(response.Data));
        }

        public async Task<ResponseDTO<EmployeeSigner>> GetEmployeeSigner(int wlOperatorId, int id)
        {
            // Single fetch needs both the operator id and the signer id; a failed lookup returns
            // just the client's errors.
            var response = await client.GetEmployeeSigner(wlOperatorId, id);
            if (!response.Success)
            {
                return new ResponseDTO<EmployeeSigner>(response.Errors);
            }

            return new ResponseDTO<EmployeeSigner>(
                data: mapper.Map<EmployeeSigner>(response.Data));
        }

        public async Task<ResponseDTO<EmployeeSigner>> CreateEmployeeSigner(int wlOperatorId, EmployeeSigner employeeSigner)
        {
            // The model is mapped to the transfer DTO first, and the created record from the reply
            // is mapped back.
            var response = await client.CreateEmployeeSigner(wlOperatorId, mapper.Map<EmployeeSignerDTO>(employeeSigner));
            if (!response.Success)
            {
                return new ResponseDTO<EmployeeSigner>(response.Errors);
            }

            return new ResponseDTO<EmployeeSigner>(
                data: mapper.Map<EmployeeSigner>(response.Data));
        }

        public async Task<ResponseDTO<EmployeeSigner>> UpdateEmployeeSigner(int wlOperatorId, EmployeeSigner employeeSigner)
        {
            var response = await client.UpdateEmployeeSigner(wlOperatorId, mapper.Map<EmployeeSignerDTO>(employeeSigner));
            if (!response.Success)
            {
                return new ResponseDTO<EmployeeSigner>(response.Errors);
            }

            return new ResponseDTO<EmployeeSigner>(
                data: mapper.Map<EmployeeSigner>(response.Data));
        }

        public async Task<ResponseDTO> DeleteEmployeeSigner(int wlOperatorId, int id)
        {
            // The untyped delete response is forwarded without mapping.
            var response = await client.DeleteEmployeeSigner(wlOperatorId, id);

            return response;
        }
    }
}
