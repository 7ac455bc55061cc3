/*
 * Declares two overloads for a company's presence logs: one over a from/to date range, and one for
 * a single employee.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using TeamsPresence.Contracts.DTOs;

namespace TeamsPresence.Interfaces.Repositories;

public interface IPresenceLogRepository
{
    Task<ResponseDTO<List<PresenceLogDTO>>> GetPresenceLogs(int companyId, DateTime fromDate, DateTime toDate);
    Task<ResponseDTO<List<PresenceLogDTO>>> GetPresenceLogs(int companyId, int employeeId);
}
