/*
 * Loads the lead synchronisation log for one operator through the sync log client and maps it to
 * presentation LeadSyncLog objects. On failure the client's errors are returned unchanged and no
 * data is mapped.
 */
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Leads.Interfaces.Services;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Services
{
    /// <summary>
    /// Internal, so only code in this assembly can create it directly.
    /// </summary>
    internal class LeadSyncLogService : ILeadSyncLogService
    {
        private readonly ILeadSyncLogClient client;
        private readonly IMapper mapper;

        public LeadSyncLogService(ILeadSyncLogClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<LeadSyncLog>>> GetLeadSyncLogs(int wlOperatorId)
        {
            var response = await client.GetSyncLogs(wlOperatorId);

            // Did the request succeed
            if (!response.Success)
            {
                return new ResponseDTO<List<LeadSyncLog>>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<List<LeadSyncLog>>(mapper.Map<List<LeadSyncLog>>(response.Data));
        }
    }
}
