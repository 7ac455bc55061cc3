/*
 * Declares asynchronous calls that list an app's URLs by appId, create or update one URL, and
 * delete one by urlId, each wrapped in a ResponseDTO.
 */
using CommonDTO;
using HubSpotIntegration.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Repositories
{
    public interface IAppUrlRepository
    {
        Task<ResponseDTO<List<AppUrlDTO>>> GetAppUrls(int appId);
        Task<ResponseDTO<AppUrlDTO>> CreateAppUrl(AppUrlDTO appUrl);
        Task<ResponseDTO<AppUrlDTO>> UpdateAppUrl(AppUrlDTO appUrl);
        Task<ResponseDTO> DeleteAppUrl(int urlId);
    }
}
