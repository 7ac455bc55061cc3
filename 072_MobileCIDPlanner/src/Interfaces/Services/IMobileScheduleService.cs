using CommonDTO;
using MobileCIDPlanner.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MobileCIDPlanner.Interfaces.Services
{
    /// <summary>
    /// Reads and writes the caller id schedules of a company's mobiles as presentation models.
    /// </summary>
    public interface IMobileScheduleService
    {
        Task<ResponseDTO<List<MobileSchedule>>> GetMobileSchedules(int companyId);
        Task<ResponseDTO<List<MobileSchedule>>> GetMobileSchedules(int companyId, int mobileId);
        Task<ResponseDTO<MobileSchedule>> CreateMobileSchedule(MobileSchedule mobileSchedule);
        Task<ResponseDTO<MobileSchedule>> UpdateMobileSchedule(MobileSchedule mobileSchedule);
        Task<ResponseDTO> DeleteMobileSchedule(int companyId, int scheduleId);
    }
}
