/*
 * Declares one asynchronous data update for a company, year and month range, reporting its outcome
 * as a bare bool.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicReportClient
    {
        Task<bool> UpdateData(int wloperatorId, int companyId, int year, int monthFrom, int monthTo);
    }
}
