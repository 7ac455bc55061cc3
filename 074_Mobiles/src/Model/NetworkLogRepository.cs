/*
 * Fetches the network-operator change history of one mobile over a date range, and defines
 * NetworkUpdateResult as a plain success flag with a message.
 */
using Mobiles.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Mobiles.Model
{
    public class NetworkLogRepository : MobileApi, INetworkLogRepository
    {

        public NetworkLogRepository(HttpClient client, IConfiguration configuration) : base(client, configuration)
        {
        }



        public async Task<ResponseDTO<List<NetworkOperatorUpdateLogDTO>>> GetUpdates(int mobileId, DateTime from, DateTime to)
        {
            // Only the date part is sent, as yyyy-MM-dd, so any time of day on from and to is
            // dropped before the server sees them.
            var response = await Client.GetAsync($"{url}History/{mobileId}/NetworkOperator?from={from.ToString("yyyy-MM-dd")}&to={to.ToString("yyyy-MM-dd")}");
            return await GetResponse<List<NetworkOperatorUpdateLogDTO>>(response);
        }
    }
    public class NetworkUpdateResult
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
