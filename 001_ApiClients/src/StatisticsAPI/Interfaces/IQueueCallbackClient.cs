/*
 * Declares one asynchronous query for a company's QueueCallToCustomerDTO entries between two
 * dates, wrapped in ResponseDTO.
 */
using CommonDTO;
using Statistics.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.StatisticsAPI.Interfaces
{
    public interface IQueueCallbackClient
    {
        Task<ResponseDTO<List<QueueCallToCustomerDTO>>> GetQueueCalls(int companyId, DateTime fromDate, DateTime toDate);
    }
}
