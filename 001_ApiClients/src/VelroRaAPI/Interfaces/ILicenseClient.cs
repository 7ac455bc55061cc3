/*
 * Declares one asynchronous read of CancellationCategoryDTO entries for a wlOperatorId, wrapped in
 * ResponseDTO.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI.Interfaces
{
    public interface ILicenseClient
    {
        Task<ResponseDTO<List<CancellationCategoryDTO>>> GetCancellationCategories(int wlOperatorId);
    }
}
