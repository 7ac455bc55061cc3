/*
 * Declares one asynchronous query for LorvaNoCallLogDTO records of an operator and company, taking
 * a fromDate and toDate, wrapped in ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using ResellerSystem.Contracts.DTOs;

namespace ApiClients.ResellerStatusAPI.Interfaces
{
    public interface ILorvaNoCallLogClient
    {
        Task<ResponseDTO<List<LorvaNoCallLogDTO>>> GetCallLogs(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate);
    }
}
