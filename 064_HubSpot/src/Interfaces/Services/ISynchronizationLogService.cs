/*
 * Declares the call that gives a company's synchronization logs as SynchronizationLog presentation
 * objects.
 */
using CommonDTO;
using HubSpot.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Services
{
    public interface ISynchronizationLogService
    {
        Task<ResponseDTO<List<SynchronizationLog>>> GetSynchronizationLogs(int companyId);
    }
}
