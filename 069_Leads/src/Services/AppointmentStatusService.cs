/*
 * Wraps the appointment-status API client for the presentation layer. Each call converts the
 * presentation AppointmentStatus model to AppointmentStatusDTO with AutoMapper where needed,
 * awaits the client, and maps the returned data back. When the client reports failure, its errors
 * are copied into a new ResponseDTO and no data is mapped.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Leads.Interfaces.Services;
using Leads.Presentation;
using LeadSystem.Contracts.DTOs;

namespace Leads.Services
{
    public class AppointmentStatusService : IAppointmentStatusService
    {
        private readonly IAppointmentStatusClient client;
        private readonly IMapper mapper;

        public AppointmentStatusService(IAppointmentStatusClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<AppointmentStatus>>> GetAppointmentStatuses()
        {
            // Data is mapped only after Success is true, so a failed call never reaches the
            // mapper.
            var response = await client.GetAppointmentStatuss();
            if (!response.Success)
            {
                return new ResponseDTO<List<AppointmentStatus>>(response.Errors);
            }

            return new ResponseDTO<List<AppointmentStatus>>(mapper.Map<List<AppointmentStatus>>(response.Data));
        }
        public async Task<ResponseDTO<AppointmentStatus>> CreateAppointmentStatus(AppointmentStatus appointmentStatus)
        {
            // The model is mapped to the wire DTO before sending. The DTO the client returns, not
            // the input, is mapped back, so the caller gets what the server sent rather than its
            // own object.
            var response = await client.CreateAppointmentStatus(mapper.Map<AppointmentStatusDTO>(appointmentStatus));
            if (!response.Success)
            {
                return new ResponseDTO<AppointmentStatus>(response.Errors);
            }

            return new ResponseDTO<AppointmentStatus>(mapper.Map<AppointmentStatus>(response.Data));
        }
        public async Task<ResponseDTO<AppointmentStatus>> UpdateAppointmentStatus(AppointmentStatus appointmentStatus)
        {
            var response = await client.UpdateAppointmentStatus(mapper.Map<AppointmentStatusDTO>(appointmentStatus));
            if (!response.Success)
            {
                return new ResponseDTO<AppointmentStatus>(response.Errors);
            }

            return new ResponseDTO<AppointmentStatus>(mapper.Map<AppointmentStatus>(response.Data));
        }
        public async Task<ResponseDTO> DeleteAppointmentStatus(int id)
        {
            // Delete has no data to map, so the client's ResponseDTO is handed back as is, with
            // its Success flag and errors.
            var response = await client.DeleteAppointmentStatus(id);
            return response;
        }
    }
}
