/*
 * Declares the asynchronous call that gives a company's synchronization logs, wrapped in a
 * ResponseDTO.
 */
using CommonDTO;
using HubSpotIntegration.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Repositories
{
    public interface ISynchronizationLogRepository
    {
        Task<ResponseDTO<List<SynchronizationLogDTO>>> GetSynchronizationLogs(int companyId);
    }
}
