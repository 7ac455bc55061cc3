/*
 * Declares presentation-model versions of both presence log overloads: one by company and date
 * range, one by company and employee.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using TeamsPresence.Presentation;

namespace TeamsPresence.Interfaces.Services;

public interface IPresenceLogService
{
    Task<ResponseDTO<List<PresenceLog>>> GetPresenceLogs(int companyId, DateTime fromDate, DateTime toDate);
    Task<ResponseDTO<List<PresenceLog>>> GetPresenceLogs(int companyId, int employeeId);
}
