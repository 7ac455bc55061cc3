/*
 * Wraps the contract-configuration API client so callers work with presentation models instead of
 * transfer DTOs. Get, create and update await the client and, on failure, return a new response
 * carrying only the client's errors; on success, AutoMapper maps the returned data back to the
 * presentation model. Create and update also map the incoming model to the transfer DTO before the
 * call. Delete returns the client's response unchanged. No state is held beyond the injected
 * client and mapper.
 */
using System;
using System.Threading.Tasks;

using AutoMapper;

using CommonDTO;

using OfferSystem.Contracts.DTOs;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;

using ApiClients.OfferAPI.Interfaces;

namespace OfferSystem.Services
{
    public class ContractConfigurationService : IContractConfigurationService
    {
        private readonly IContractConfigurationClient client;
        private readonly IMapper mapper;

        public ContractConfigurationService(
            IContractConfigurationClient client,
            IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<WhitelabelContractConfig>> GetWhitelabelContractConfig(int wlOperatorId)
        {
            var response = await client.GetWhitelabelContractConfig(wlOperatorId);
            // When Success is false, response.Data is never mapped or read; only the errors are
            // copied.
            if (!response.Success)
            {
                return new ResponseDTO<WhitelabelContractConfig>(response.Errors);
            }

            return new ResponseDTO<WhitelabelContractConfig>(
                data: mapper.Map<WhitelabelContractConfig>(response.Data));
        }

        public async Task<ResponseDTO<WhitelabelContractConfig>> CreateWhitelabelContractConfig(WhitelabelContractConfig dto)
        {
            // The data mapped back comes from the client's reply, not from the input, so
            // server-side changes to the record reach the caller.
            var response = await client.CreateWhitelabelContractConfig(mapper.Map<WhitelabelContractConfigDTO>(dto));
            if (!response.Success)
            {
                return new ResponseDTO<WhitelabelContractConfig>(response.Errors);
            }

            return new ResponseDTO<WhitelabelContractConfig>(
                data: mapper.Map<WhitelabelContractConfig>(response.Data));
        }

        public async Task<ResponseDTO<WhitelabelContractConfig>> UpdateWhitelabelContractConfig(WhitelabelContractConfig dto)
        {
            var response = await client.UpdateWhitelabelContractConfig(mapper.Map<WhitelabelContractConfigDTO>(dto));
            if (!response.Success)
            {
                return new ResponseDTO<WhitelabelContractConfig>(response.Errors);
            }

            return new ResponseDTO<WhitelabelContractConfig>(
                data: mapper.Map<WhitelabelContractConfig>(response.Data));
        }

        public async Task<ResponseDTO> DeleteWhitelabelContractConfig(int wlOperatorId)
        {
            // Delete returns no data to map, so the client's plain ResponseDTO, including any
            // errors, is returned as is.
            var response = await client.DeleteWhitelabelContractConfig(wlOperatorId);

            return response;
        }
    }
}
