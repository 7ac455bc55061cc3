/*
 * Declares a single asynchronous check whose ResponseDTO<bool> answers token validation for a
 * given wlOperatorID, system and app.
 */
using System.Threading.Tasks;
using Economics.Contracts.DTOs;
using Economics.Contracts.Enums;
using System.Net.Http;
using CommonDTO;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicClient
    {
        Task<ResponseDTO<bool>> ValidateTokenBySystem(int wlOperatorID, int economicSystemID, int appID);
    }
}
