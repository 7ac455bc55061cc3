/*
 * Declares calls over the AppUrl presentation type: list an app's URLs by appId, create or update
 * one, or delete one by urlId.
 */
using CommonDTO;
using HubSpot.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HubSpot.Interfaces.Services
{
    public interface IAppUrlService
    {
        Task<ResponseDTO<List<AppUrl>>> GetAppUrls(int appId);
        Task<ResponseDTO<AppUrl>> CreateAppUrl(AppUrl appUrl);
        Task<ResponseDTO<AppUrl>> UpdateAppUrl(AppUrl appUrl);
        Task<ResponseDTO> DeleteAppUrl(int urlId);
    }
}
