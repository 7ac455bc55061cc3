/*
 * Creates and removes identity events. CreateEvent returns a presentation Event, which the profile
 * maps from EventDTO, and removal needs only the event id.
 */
using System;
using System.Threading.Tasks;
using CommonDTO;
using Employees.Presentations;
using IdentityService.DTO.Enums;

namespace Employees.Services.Interfaces
{
    public interface IIdentityService
    {
        Task<ResponseDTO<Event>> CreateEvent(int employeeId, EventType eventType, DateTime executionDate, bool removeWLUsers);

        Task<ResponseDTO> RemoveEvent(int id);
    }
}
