/*
 * Fetches appointment sync log entries for one operator id through the sync-log API client. It
 * maps them with AutoMapper into presentation AppointmentSyncLog objects, and passes the client's
 * errors on when the call fails.
 */
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Leads.Interfaces.Services;
using Leads.Presentation;
using LeadSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Services
{
    public class AppointmentSyncLogService : IAppointmentSyncLogService
    {
        private readonly IAppointmentSyncLogClient client;
        private readonly IMapper mapper;

        public AppointmentSyncLogService(IAppointmentSyncLogClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<AppointmentSyncLog>>> GetAppointmentSyncLogs(int wlOperatorId)
        {
            // The operator id is forwarded as is, and no paging or filtering is applied here.
            var response = await client.GetSyncLogs(wlOperatorId);
            if (!response.Success)
            {
                return new ResponseDTO<List<AppointmentSyncLog>>(response.Errors);
            }

            return new ResponseDTO<List<AppointmentSyncLog>>(mapper.Map<List<AppointmentSyncLog>>(response.Data));
        }
    }
}
