using Communicator.Light.Client.Responses;
using Communicator.Services.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Communicator.Light.Client.Interfaces.Clients
{
    /// <summary>
    /// Communicator service calls: a company's SIP extensions and the employee state schedules.
    /// </summary>
    public interface ICommunicatorClient
    {
        Task<RestResponse<List<SIPExtension>>> GetSipExtensions(int company);

        /// <summary>
        /// The company's schedules of the given employee that are running now.
        /// </summary>
        Task<RestResponse<List<EmployeeStateSchedule>>> CurrentStateScheduleForCompany(int company, int employeeId);

        /// <summary>
        /// The employee's running schedule that has an action on the extension; Data is null when
        /// there is none.
        /// </summary>
        Task<RestResponse<EmployeeStateSchedule>> GetCurrentStateScheduleForExtension(int company, string extension, int employeeId);

        Task<RestResponse<bool>> CancelScheduledAction(int company, int employeeId, string extension);

        /// <summary>
        /// Saves the schedule with its actions; Data is the id the schedule was saved under.
        /// </summary>
        Task<RestResponse<int>> SaveEmployeeStateSchedule2(EmployeeStateSchedule schedule);
    }
}
