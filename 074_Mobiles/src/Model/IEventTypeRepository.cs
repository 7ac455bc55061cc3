/*
 * Async operations for event types and mobile status changes: four of the five wrap results in
 * ResponseDTO, the batch calls take and return MobileDTO lists, and ActivateQueuedEvents yields
 * only a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;

namespace Mobiles.Model
{
    public interface IEventTypeRepository
    {
        Task<ResponseDTO<List<MobileEventTypes>>> GetAllEventsTypes();
        Task<ResponseDTO<List<MobileDTO>>> CloseMobiles(List<MobileDTO> mobiles);
        Task<bool> ActivateQueuedEvents();
        Task<ResponseDTO<List<MobileDTO>>> SuspendMobile(int companyId, List<MobileDTO> mobiles);
        Task<ResponseDTO<List<MobileDTO>>> RemoveSuspensionFromMobile(int companyId, List<MobileDTO> mobiles);
    }
}
