/*
 * Wraps the custom-placeholder API client, converting between presentation models and transfer
 * DTOs. The list, create and update calls await the client; when it reports failure they return a
 * new typed response with only its errors, otherwise they map the returned data into
 * CustomPlaceholder models. Create and update map the incoming model to CustomPlaceholderDTO
 * before sending it. Delete forwards the client's response unchanged. Only the injected client and
 * mapper are held.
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
    public class CustomPlaceholderService : ICustomPlaceholderService
    {
        private readonly ICustomPlaceholderClient client;
        private readonly IMapper mapper;

        public CustomPlaceholderService(
            ICustomPlaceholderClient client,
            IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<CustomPlaceholder>>> GetCustomPlaceholders(int wlOperatorId)
        {
            var response = await client.GetCustomPlaceholders(wlOperatorId);
            // A failed result is rebuilt as an errors-only response of the service's own type
            // rather than mapped.
            if (!response.Success)
            {
                return new ResponseDTO<List<CustomPlaceholder>>(response.Errors);
            }

            return new ResponseDTO<List<CustomPlaceholder>>(
                data: mapper.Map<List<CustomPlaceholder>>(response.Data));
        }

        public async Task<ResponseDTO<CustomPlaceholder>> CreateCustomPlaceholder(CustomPlaceholder customPlaceholder)
        {
            // The server's returned record, not the argument, is what the caller gets back after
            // mapping.
            var response = await client.CreateCustomPlaceholder(mapper.Map<CustomPlaceholderDTO>(customPlaceholder));
            if (!response.Success)
            {
                return new ResponseDTO<CustomPlaceholder>(response.Errors);
            }

            return new ResponseDTO<CustomPlaceholder>(
                data: mapper.Map<CustomPlaceholder>(response.Data));
        }

        public async Task<ResponseDTO<CustomPlaceholder>> UpdateCustomPlaceholder(CustomPlaceholder customPlaceholder)
        {
            var response = await client.UpdateCustomPlaceholder(mapper.Map<CustomPlaceholderDTO>(customPlaceholder));
            if (!response.Success)
            {
                return new ResponseDTO<CustomPlaceholder>(response.Errors);
            }

            return new ResponseDTO<CustomPlaceholder>(
                data: mapper.Map<CustomPlaceholder>(response.Data));
        }

        public async Task<ResponseDTO> DeleteCustomPlaceholder(int wlOperatorId, int id)
        {
            // No mapping is done on delete; the client's ResponseDTO goes back to the caller as
            // is.
            var response = await client.DeleteCustomPlaceholder(wlOperatorId, id);

            return response;
        }
    }
}
