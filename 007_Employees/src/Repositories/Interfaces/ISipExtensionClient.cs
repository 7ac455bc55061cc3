/*
 * Reads SIP extensions for a company id and updates one extension at a time, with each result
 * wrapped in ResponseDTO.
 */
using CommonDTO;
using SIPExtensionSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Repositories.Interfaces
{
    public interface ISipExtensionClient
    {
        Task<ResponseDTO<List<SIPExtensionDTO>>> GetSipExtensionsWithOutEmployees(int companyID);

        Task<ResponseDTO<SIPExtensionDTO>> UpdateSIPExtension(SIPExtensionDTO sipExtension);
    }
}
