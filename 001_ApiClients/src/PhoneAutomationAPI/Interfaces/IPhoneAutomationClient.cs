/*
 * Declares asynchronous operations on PhoneAutomationDTO keyed by company and employee: listing,
 * reading, creating, updating and deleting, plus deleting a single action or extension inside one
 * automation. Create and update take only the DTO, while every other call passes the ids as
 * arguments.
 */
using CommonDTO;
using PhoneActionsHandler.Contracts.DTOs;

namespace ApiClients.PhoneAutomationAPI.Interfaces;

public interface IPhoneAutomationClient
{
    Task<ResponseDTO<List<PhoneAutomationDTO>>> GetPhoneAutomations(int companyId);
    Task<ResponseDTO<List<PhoneAutomationDTO>>> GetPhoneAutomations(int companyId, int employeeId);
    Task<ResponseDTO<PhoneAutomationDTO>> GetPhoneAutomation(int companyId, int employeeId, int id);
    Task<ResponseDTO<PhoneAutomationDTO>> CreatePhoneAutomation(PhoneAutomationDTO phoneAutomation);
    Task<ResponseDTO<PhoneAutomationDTO>> UpdatePhoneAutomation(PhoneAutomationDTO phoneAutomation);
    Task<ResponseDTO> DeletePhoneAutomation(int companyId, int employeeId, int id);
    Task<ResponseDTO> DeletePhoneAutomationAction(int companyId, int employeeId, int id, int actionId);
    Task<ResponseDTO> DeletePhoneAutomationExtension(int companyId, int employeeId, int id, int extensionId);
}
