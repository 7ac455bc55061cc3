/*
 * Fetches the synchronization logs of one company and maps them to presentation objects with
 * AutoMapper. On failure only the errors are passed on.
 */
using AutoMapper;
using CommonDTO;
using HubSpot.Interfaces.Repositories;
using HubSpot.Interfaces.Services;
using HubSpot.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HubSpot.Services
{
    public class SynchronizationLogService : ISynchronizationLogService
    {
        private readonly ISynchronizationLogRepository repository;
        private readonly IMapper mapper;

        public SynchronizationLogService(ISynchronizationLogRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<SynchronizationLog>>> GetSynchronizationLogs(int companyId)
        {
            var response = await repository.GetSynchronizationLogs(companyId);
            // The list is mapped only when the call succeeds. A failed result carries its errors
            // and no data.
            if (response.Success == false)
                return new ResponseDTO<List<SynchronizationLog>>(response.Errors);

            // Each contract log entry is mapped into a SynchronizationLog in one list-level call.
            return new ResponseDTO<List<SynchronizationLog>>(mapper.Map<List<SynchronizationLog>>(response.Data));
        }
    }
}
