/*
 * Reads one company's SIP extensions as SIPExtensionSimpleDTO items wrapped in a ResponseDTO.
 */
using CommonDTO;
using SIPExtensionSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SpeedDialsWPF.Interfaces.Repositories
{
    public interface ISIPExtensionRepository
    {
        Task<ResponseDTO<List<SIPExtensionSimpleDTO>>> GetSIPExtensions(int companyId);
    }
}
