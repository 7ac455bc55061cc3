/*
 * Reads presence logs from the repository, either for a company within a date range or for one
 * employee of a company, and maps the stored records to presentation PresenceLog objects with
 * AutoMapper. Both overloads follow the same path: on a failed response only its Errors are copied
 * into a new ResponseDTO and nothing is mapped.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using TeamsPresence.Interfaces.Repositories;
using TeamsPresence.Interfaces.Services;
using TeamsPresence.Presentation;

namespace TeamsPresence.Services;

public class PresenceLogService : IPresenceLogService
{
    private readonly IPresenceLogRepository repository;
    private readonly IMapper mapper;

    public PresenceLogService(IPresenceLogRepository repository, IMapper mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    /// <summary>
    /// The date bounds go to the repository unchanged, so how they are compared against log times
    /// is decided there.
    /// </summary>
    public async Task<ResponseDTO<List<PresenceLog>>> GetPresenceLogs(int companyId, DateTime fromDate, DateTime toDate)
    {
        var resposne = await repository.GetPresenceLogs(companyId, fromDate, toDate);

        if (!resposne.Success)
        {
            return new ResponseDTO<List<PresenceLog>>(resposne.Errors);
        }

        return new ResponseDTO<List<PresenceLog>>(mapper.Map<List<PresenceLog>>(resposne.Data));
    }

    public async Task<ResponseDTO<List<PresenceLog>>> GetPresenceLogs(int companyId, int employeeId)
    {
        var resposne = await repository.GetPresenceLogs(companyId, employeeId);

        if (!resposne.Success)
        {
            return new ResponseDTO<List<PresenceLog>>(resposne.Errors);
        }

        return new ResponseDTO<List<PresenceLog>>(mapper.Map<List<PresenceLog>>(resposne.Data));
    }
}
