using CommonDTO;
using EmployeeStateWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EmployeeStateWPF.Interfaces.Services
{
    /// <summary>
    /// Employee schedules as presentation rows; a failed response carries only the client's errors.
    /// </summary>
    public interface IEmployeeScheduleService
    {
        Task<ResponseDTO<List<EmployeeSchedule>>> GetSchedules(int companyId);
        Task<ResponseDTO<List<EmployeeSchedule>>> GetSchedules(int companyId, int employeeId);
        Task<ResponseDTO<EmployeeSchedule>> GetSchedule(int companyId, int employeeId, int scheduleId);
    }
}
