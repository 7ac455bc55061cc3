/*
 * Declares reading one whitelabel operator's lead sync log entries, returned as a list inside a
 * ResponseDTO.
 */
using CommonDTO;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface ILeadSyncLogService
    {
        Task<ResponseDTO<List<LeadSyncLog>>> GetLeadSyncLogs(int wlOperatorId);
    }
}
