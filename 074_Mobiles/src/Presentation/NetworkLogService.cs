/*
 * Fetches a mobile's log entries for a time window from INetworkLogRepository. On success it maps
 * them with AutoMapper into NetworkOperatorUpdateLog objects.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using Mobiles.Model;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Reads the log through the repository and maps its entries to presentation objects.
    /// </summary>
    public class NetworkLogService : INetworkLogService
    {
        private readonly INetworkLogRepository repository;
        private readonly IMapper mapper;

        public NetworkLogService(INetworkLogRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<NetworkOperatorUpdateLog>>> GetUpdates(int mobileId, DateTime from, DateTime to)
        {
            var response = await repository.GetUpdates(mobileId, from, to);
            if (response == null || !response.Success)
            {
                // A null reply and a failed reply that carries no errors both end here with an
                // empty error list, so this branch never hands back null Errors.
                return new ResponseDTO<List<NetworkOperatorUpdateLog>>(response?.Errors ?? new List<ErrorDTO>());
            }
            return new ResponseDTO<List<NetworkOperatorUpdateLog>>(mapper.Map<List<NetworkOperatorUpdateLog>>(response.Data));
        }
    }
}
