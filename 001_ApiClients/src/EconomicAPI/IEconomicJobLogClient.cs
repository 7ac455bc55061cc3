/*
 * Declares an asynchronous query of job log entries for a wl and a period, filtered by the ended
 * flag.
 */
using CommonDTO;
using Economics.Contracts.DTOs;
using Economics.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicJobLogClient
    {
        Task<ResponseDTO<List<EconomicJobLogDTO>>> GetEconomicJobLog(int wl, DateTime period, bool ended);
    }
}
