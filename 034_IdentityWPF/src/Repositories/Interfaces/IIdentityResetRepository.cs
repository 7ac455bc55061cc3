/*
 * Reads the scheduled password resets for a given set of employee ids, and deletes resets by id
 * while handing back the raw HTTP response.
 */
using IdentityWPF.DTO;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace IdentityWPF.Repositories.Interfaces
{
    /// <summary>
    /// Scheduled password resets of employees.
    /// </summary>
    public interface IIdentityResetRepository
    {
        Task<List<PasswordResetSchedule>> GetPasswordSchedules(List<int> currentCompanyEmployeeIds);
        Task<HttpResponseMessage> DeleteScheduledReset(List<int> ids);
    }
}
