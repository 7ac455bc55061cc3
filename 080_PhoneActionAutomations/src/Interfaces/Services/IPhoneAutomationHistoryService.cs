using CommonDTO;
using PhoneActionAutomations.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PhoneActionAutomations.Interfaces.Services
{
    /// <summary>
    /// Reads the change history of phone automations as presentation objects.
    /// </summary>
    public interface IPhoneAutomationHistoryService
    {
        Task<ResponseDTO<List<PhoneAutomationHistory>>> GetPhoneAutomationHistories(int companyId);
        Task<ResponseDTO<List<PhoneAutomationHistory>>> GetPhoneAutomationHistories(int companyId, int employeeId, int phoneAutomationId);
    }
}
