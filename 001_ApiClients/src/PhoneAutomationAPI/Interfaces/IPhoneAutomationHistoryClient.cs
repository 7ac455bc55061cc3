/*
 * Declares PhoneAutomationHistoryDTO list queries either for a whole companyId or for one
 * automation of one employee, which needs all three ids.
 */
using CommonDTO;
using PhoneActionsHandler.Contracts.DTOs;

namespace ApiClients.PhoneAutomationAPI.Interfaces;

public interface IPhoneAutomationHistoryClient
{
    Task<ResponseDTO<List<PhoneAutomationHistoryDTO>>> GetPhoneAutomationHistories(int companyId);
    Task<ResponseDTO<List<PhoneAutomationHistoryDTO>>> GetPhoneAutomationHistories(int companyId, int employeeId, int phoneAutomationId);
}
