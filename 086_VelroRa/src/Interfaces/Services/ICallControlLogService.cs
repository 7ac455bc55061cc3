/*
 * Declares one awaitable read of call control logs for an operator and company between two dates,
 * wrapped in ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Interfaces.Services
{
    public interface ICallControlLogService
    {
        Task<ResponseDTO<List<CallControlLog>>> GetCallControlLogs(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate);
    }
}
