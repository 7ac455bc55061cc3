using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using SIPExtensionSystem.Contracts.DTOs;

namespace Employees.Services.Interfaces
{
    /// <summary>
    /// SIP extensions offered to a new employee, and the update that links one to the employee.
    /// </summary>
    public interface ISipExtensionServices
    {
        Task<ResponseDTO<List<SIPExtensionDTO>>> GetSipExtensionsWithOutEmployees(int companyID);

        Task<ResponseDTO<SIPExtensionDTO>> UpdateSIPExtension(SIPExtensionDTO sipExtension);
    }
}
