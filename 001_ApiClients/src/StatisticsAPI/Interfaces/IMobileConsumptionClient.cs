/*
 * Declares one asynchronous query for MobileConsumptionLineDTO lines of a company and mobile
 * number between a fromDate and toDate, wrapped in ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using Statistics.Contracts.DTOs;

namespace ApiClients.StatisticsAPI.Interfaces
{
    public interface IMobileConsumptionClient
    {
        Task<ResponseDTO<List<MobileConsumptionLineDTO>>> GetMobileConsumptions(int companyId, string mobileNumber, DateTime fromDate, DateTime toDate);
    }
}
