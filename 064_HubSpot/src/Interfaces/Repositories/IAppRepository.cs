/*
 * Declares the asynchronous data calls for an app keyed by wlOperatorId, with every result wrapped
 * in a ResponseDTO.
 */
using CommonDTO;
using HubSpotIntegration.Contracts.DTOs;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Repositories
{
    public interface IAppRepository
    {
        Task<ResponseDTO<AppDTO>> GetApp(int wlOperatorId);
        Task<ResponseDTO<AppDTO>> CreateApp(AppDTO app);
        Task<ResponseDTO<AppDTO>> UpdateApp(AppDTO app);
        Task<ResponseDTO> DeleteApp(int wlOperatorId);
    }
}
