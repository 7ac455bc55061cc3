using CommonDTO;
using EventManagement.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EventManagement.Services
{
    /// <summary>
    /// Reads and writes the mobile event types; every call answers with a ResponseDTO, so the
    /// caller checks Success before it reads Data.
    /// </summary>
    public interface IEventTypeService
    {
        Task<ResponseDTO<List<MobileEventTypes>>> GetEventTypes();

        Task<ResponseDTO<MobileEventTypes>> CreateEventType(MobileEventTypes eventType);

        Task<ResponseDTO<MobileEventTypes>> UpdateEventType(MobileEventTypes eventType);

        Task<ResponseDTO> DeleteEventType(int id);
    }
}
