/*
 * Asks the call log client for one operator's and company's calls between two dates and returns
 * them as LorvaNoCallLog rows inside a ResponseDTO. A failed reply is passed on as its errors
 * alone, and mapping happens only after a successful one.
 */
namespace ResellerPBXStatus.Services
{
    #region using

    using ApiClients.ResellerStatusAPI.Interfaces;

    using AutoMapper;

    using CommonDTO;

    using ResellerPBXStatus.Interfaces.Services;
    using ResellerPBXStatus.Presentations;

    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    #endregion

    /// <summary>
    /// Wraps the Lorvano call log client and maps its DTOs to LorvaNoCallLog rows.
    /// </summary>
    public class CallLogService : ICallLogService
    {
        private readonly ILorvaNoCallLogClient client;
        private readonly IMapper mapper;

        public CallLogService(ILorvaNoCallLogClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<LorvaNoCallLog>>> GetLorvaNoCallLogs(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate)
        {
            var response = await client.GetCallLogs(wlOperatorId, companyId, fromDate, toDate);
            if (!response.Success)
            {
                return new ResponseDTO<List<LorvaNoCallLog>>(response.Errors);
            }

            // AutoMapper must have a map configured from the client's item type to LorvaNoCallLog,
            // or Map throws here at run time.
            return new ResponseDTO<List<LorvaNoCallLog>>(mapper.Map<List<LorvaNoCallLog>>(response.Data));
        }
    }
}
