/*
 * Declares one asynchronous query for a company's incoming mobile CallHistoryDTO entries between a
 * fromDate and toDate, wrapped in ResponseDTO.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Statistics.Contracts;
using Statistics.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using static Statistics.Contracts.EndPoints.CallHistoryEndPoints;

namespace ApiClients.StatisticsAPI
{
    public interface ICallHistoryClient
    {
        Task<ResponseDTO<List<CallHistoryDTO>>> GetIncomingMobileCallHistoryByCompany(int companyID, DateTime fromDate, DateTime toDate);
    }
}
