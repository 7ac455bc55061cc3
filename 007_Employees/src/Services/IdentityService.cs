/*
 * Forwards employee identity events to the identity event client and maps a created event into the
 * Event presentation model. The client reports failure through a single ErrorMessage. Both methods
 * turn that message into a CommonDTO ResponseDTO holding one ErrorDTO with code -1, so callers
 * handle these results like the other services' envelopes.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using Employees.Presentations;
using Employees.Services.Interfaces;
using IdentityService.DTO.Enums;

namespace Employees.Services
{
    public class IdentityService : IIdentityService
    {
        private readonly global::ApiClients.IdentityEventClient.IIdentityEventClient identityEventClient;
        private readonly IMapper mapper;

        public IdentityService(global::ApiClients.IdentityEventClient.IIdentityEventClient identityEventClient, IMapper mapper)
        {
            this.identityEventClient = identityEventClient;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<Event>> CreateEvent(int employeeId, EventType eventType, DateTime executionDate, bool removeWLUsers)
        {
            var response = await identityEventClient.CreateEvent(employeeId, eventType, executionDate, removeWLUsers);
            if (!response.Success)
            {
                return new ResponseDTO<Event>(new ErrorDTO(-1, response.ErrorMessage));
            }

            return new ResponseDTO<Event>(mapper.Map<Event>(response.Data));
        }

        public async Task<ResponseDTO> RemoveEvent(int id)
        {
            var response = await identityEventClient.RemoveEvent(id);
            if (!response.Success)
            {
                return new ResponseDTO(new ErrorDTO(-1, response.ErrorMessage));
            }
            // On success this returns a bare envelope built with true and no data.
            return new ResponseDTO(true);
        }
    }
}
