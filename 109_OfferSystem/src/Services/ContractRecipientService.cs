/*
 * Wraps the contract-recipient API client for one operator's recipients. A list call and
 * single-item create and update calls each await the client. On failure they return a new typed
 * response holding just the client's errors; on success they map the returned DTO data into
 * presentation models. Create and update first map the incoming model to ContractRecipientDTO.
 * Delete passes the client's response straight back. No state is kept between calls.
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
    public class ContractRecipientService : IContractRecipientService
    {
        private readonly IContractRecipientClient client;
        private readonly IMapper mapper;

        public ContractRecipientService(
            IContractRecipientClient client,
            IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<ContractRecipient>>> GetContractRecipients(int wlOperatorId)
        {
            var response = await client.GetContractRecipients(wlOperatorId);
            // On failure the list is not mapped; the result carries only the client's errors.
            if (!response.Success)
            {
                return new ResponseDTO<List<ContractRecipient>>(response.Errors);
            }

            return new ResponseDTO<List<ContractRecipient>>(
                data: mapper.Map<List<ContractRecipient>>(response.Data));
        }

        public async Task<ResponseDTO<ContractRecipient>> CreateContractRecipient(ContractRecipient contractRecipient)
        {
            // The operator id is not passed separately here; whatever the mapped DTO carries is
            // what the client receives.
            var response = await client.CreateContractRecipient(mapper.Map<ContractRecipientDTO>(contractRecipient));
            if (!response.Success)
            {
                return new ResponseDTO<ContractRecipient>(response.Errors);
            }

            return new ResponseDTO<ContractRecipient>(
                data: mapper.Map<ContractRecipient>(response.Data));
        }

        public async Task<ResponseDTO<ContractRecipient>> UpdateContractRecipient(ContractRecipient contractRecipient)
        {
            var response = await client.UpdateContractRecipient(mapper.Map<ContractRecipientDTO>(contractRecipient));
            if (!response.Success)
            {
                return new ResponseDTO<ContractRecipient>(response.Errors);
            }

            return new ResponseDTO<ContractRecipient>(
                data: mapper.Map<ContractRecipient>(response.Data));
        }

        public async Task<ResponseDTO> DeleteContractRecipient(int wlOperatorId, int id)
        {
            // Delete is keyed by both operator id and record id, and the untyped client response
            // is returned unmapped.
            var response = await client.DeleteContractRecipient(wlOperatorId, id);

            return response;
        }
    }
}
