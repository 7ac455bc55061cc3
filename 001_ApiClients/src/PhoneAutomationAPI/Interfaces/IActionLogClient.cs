/*
 * Declares read-only ActionLogDTO queries keyed by companyId, optionally also by employeeId; a
 * single read needs the company, employee and log ids together.
 */
using CommonDTO;
using PhoneActionsHandler.Contracts.DTOs;

namespace ApiClients.PhoneAutomationAPI.Interfaces;

public interface IActionLogClient
{
    Task<ResponseDTO<List<ActionLogDTO>>> GetActionLogs(int companyId);
    Task<ResponseDTO<List<ActionLogDTO>>> GetActionLogs(int companyId, int employeeId);
    Task<ResponseDTO<ActionLogDTO>> GetActionLog(int companyId, int employeeId, int id);
}
