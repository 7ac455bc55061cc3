/*
 * Fetches an operator's and company's webhook calls within a date range from the API client, and
 * turns the DTO list into WebhookCall rows through AutoMapper, using the profile's
 * WebhookCallDTO-to-WebhookCall map.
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
    public class WebhookCallService : IWebhookCallService
    {
        private readonly IWebhookCallClient client;
        private readonly IMapper mapper;

        public WebhookCallService(IWebhookCallClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// The client's response is awaited first; Map then wraps either its errors or the mapped
        /// list in a new response of the row type.
        /// </summary>
        public async Task<ResponseDTO<List<WebhookCall>>> GetWebhookCalls(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate)
            => Map<List<WebhookCall>, List<WebhookCallDTO>>(await client.GetWebhookCalls(wlOperatorId, companyId, fromDate, toDate));

        /// <summary>
        /// T cannot be inferred from the argument, so callers must name both type arguments, as
        /// GetWebhookCalls does.
        /// </summary>
        private ResponseDTO<T> Map<T, TSource>(ResponseDTO<TSource> response)
        {
            if (response.Success == false)
                return new ResponseDTO<T>(response.Errors);

            return new ResponseDTO<T>(mapper.Map<T>(response.Data));
        }
    }
}
