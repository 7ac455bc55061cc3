using CommonDTO;
using PhoneActionAutomations.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PhoneActionAutomations.Interfaces.Services
{
    /// <summary>
    /// Reads the log of executed automation actions as presentation objects.
    /// </summary>
    public interface IActionLogService
    {
        Task<ResponseDTO<List<ActionLog>>> GetActionLogs(int companyId);
        Task<ResponseDTO<List<ActionLog>>> GetActionLogs(int companyId, int employeeId);
        Task<ResponseDTO<ActionLog>> GetActionLog(int companyId, int employeeId, int id);
    }
}
