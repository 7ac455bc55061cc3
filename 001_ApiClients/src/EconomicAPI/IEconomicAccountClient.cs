/*
 * Declares an asynchronous contract for reading accounts and accounting-period entries, with each
 * result wrapped in a ResponseDTO.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicAccountClient
    {
        /// <summary>
        /// Takes both an accounting year and a fromDate to endDate range.
        /// </summary>
        Task<ResponseDTO<List<EconomicEntry>>> GetAccountingPeriods(int wl, int accountNumber, int accountingYear, DateTime fromDate, DateTime endDate);
        Task<ResponseDTO<List<EconomicAccount>>> GetAccounts(int wl);

    }
}
