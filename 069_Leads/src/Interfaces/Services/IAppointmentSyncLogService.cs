/*
 * Fetches the appointment sync log entries for one operator id, asynchronously, wrapped in a
 * ResponseDTO.
 */
using CommonDTO;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface IAppointmentSyncLogService
    {
        Task<ResponseDTO<List<AppointmentSyncLog>>> GetAppointmentSyncLogs(int wlOperatorId);
    }
}
