/*
 * Declares asynchronous event operations: listing an employee's events, and reading, creating,
 * updating and removing one event, each wrapped in an EventResponse.
 */
using IdentityService.DTO;
using IdentityService.DTO.Enums;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace ApiClients.IdentityEventClient
{
    public interface IIdentityEventClient
    {
        Task<EventResponse<List<EventDTO>>> GetEvents(int employeeId);
        Task<EventResponse<EventDTO>> GetEvent(int eventId);
        /// <summary>
        /// Creation takes an EventType, an executionDate and the removeWLUsers flag.
        /// </summary>
        Task<EventResponse<EventDTO>> CreateEvent(int employeeId, EventType eventType, System.DateTime executionDate, bool removeWLUsers);
        Task<EventResponse<EventDTO>> UpdateEvent(EventDTO updatedEvent);
        Task<EventResponse> RemoveEvent(int eventId);
    }
}
