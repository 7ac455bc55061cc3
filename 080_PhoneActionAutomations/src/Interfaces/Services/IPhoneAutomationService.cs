/*
 * Declares awaitable calls over phone automations, addressed by company, then employee, then
 * automation id. Reads and writes answer with presentation PhoneAutomation objects in ResponseDTO,
 * and deletes answer with an untyped ResponseDTO.
 */
using CommonDTO;
using PhoneActionAutomations.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PhoneActionAutomations.Interfaces.Services
{
    /// <summary>
    /// Reads, writes and deletes phone automations as presentation objects.
    /// </summary>
    public interface IPhoneAutomationService
    {
        Task<ResponseDTO<List<PhoneAutomation>>> GetPhoneAutomations(int companyId);
        Task<ResponseDTO<List<PhoneAutomation>>> GetPhoneAutomations(int companyId, int employeeId);
        Task<ResponseDTO<PhoneAutomation>> GetPhoneAutomation(int companyId, int employeeId, int id);
        Task<ResponseDTO<PhoneAutomation>> CreatePhoneAutomation(PhoneAutomation phoneAutomation);
        Task<ResponseDTO<PhoneAutomation>> UpdatePhoneAutomation(PhoneAutomation phoneAutomation);
        Task<ResponseDTO> DeletePhoneAutomation(int companyId, int employeeId, int id);
        /// <summary>
        /// Actions and extensions are removed one at a time. Each removal needs the parent
        /// automation's full key plus the child's own id.
        /// </summary>
        Task<ResponseDTO> DeletePhoneAutomationAction(int companyId, int employeeId, int id, int actionId);
        Task<ResponseDTO> DeletePhoneAutomationExtension(int companyId, int employeeId, int id, int extensionId);
    }
}
