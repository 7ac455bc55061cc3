/*
 * Fetches queue calls for a company and date range through IQueueCallbackClient. When the call
 * succeeds, it maps the returned data into a list of QueueCallToCustomer with AutoMapper;
 * otherwise it passes the client's errors on unchanged and maps nothing.
 */
using ApiClients.StatisticsAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Statistics.Interfaces.Services;
using Statistics.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Statistics.Services
{
    public class QueueCallbackService : IQueueCallbackService
    {
        private readonly IQueueCallbackClient client;
        private readonly IMapper mapper;

        public QueueCallbackService(IQueueCallbackClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<QueueCallToCustomer>>> GetQueueCalls(int companyId, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetQueueCalls(companyId, fromDate, toDate);

            // A failed response is never mapped, so mapping errors cannot hide client errors.
            if (!response.Success)
            {
                return new ResponseDTO<List<QueueCallToCustomer>>(response.Errors);
            }

            return new ResponseDTO<List<QueueCallToCustomer>>(mapper.Map<List<QueueCallToCustomer>>(response.Data));
        }
    }
}
