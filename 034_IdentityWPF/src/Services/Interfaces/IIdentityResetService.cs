using IdentityWPF.DTO;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace IdentityWPF.Services.Interfaces
{
    /// <summary>
    /// Scheduled password resets: read for a list of employees, delete by schedule id.
    /// </summary>
    public interface IIdentityResetService
    {
        Task<List<PasswordResetSchedule>> GetResetSchedules(List<int> idList);
        Task<HttpResponseMessage> DeleteScheduleForSelectedEmployee(List<int> ids);
    }
}
