/*
 * Wraps IAppUrlRepository for the view model and maps between presentation AppUrl and contract
 * AppUrlDTO with AutoMapper. Each read, create and update forwards only the errors when the call
 * fails. When it succeeds, it maps the returned data. Delete hands back the repository result
 * directly.
 */
using AutoMapper;
using CommonDTO;
using HubSpot.Interfaces.Repositories;
using HubSpot.Interfaces.Services;
using HubSpot.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HubSpot.Services
{
    public class AppUrlService : IAppUrlService
    {
        private readonly IAppUrlRepository repository;
        private readonly IMapper mapper;

        public AppUrlService(IAppUrlRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<AppUrl>>> GetAppUrls(int appId)
        {
            var response = await repository.GetAppUrls(appId);
            // On failure only the errors are carried over, and the result holds no list.
            if (response.Success == false)
                return new ResponseDTO<List<AppUrl>>(response.Errors);

            // The whole list is mapped in one call, element by element, into List<AppUrl>.
            return new ResponseDTO<List<AppUrl>>(mapper.Map<List<AppUrl>>(response.Data));
        }

        public async Task<ResponseDTO<AppUrl>> CreateAppUrl(AppUrl appUrl)
        {
            // The reply is mapped back into a new AppUrl, so the caller sees the values the
            // gateway returned, such as its Id.
            var response = await repository.CreateAppUrl(mapper.Map<HubSpotIntegration.Contracts.DTOs.AppUrlDTO>(appUrl));
            if (response.Success == false)
                return new ResponseDTO<AppUrl>(response.Errors);

            return new ResponseDTO<AppUrl>(mapper.Map<AppUrl>(response.Data));
        }

        public async Task<ResponseDTO<AppUrl>> UpdateAppUrl(AppUrl appUrl)
        {
            var response = await repository.UpdateAppUrl(mapper.Map<HubSpotIntegration.Contracts.DTOs.AppUrlDTO>(appUrl));
            if (response.Success == false)
                return new ResponseDTO<AppUrl>(response.Errors);

            return new ResponseDTO<AppUrl>(mapper.Map<AppUrl>(response.Data));
        }

        public async Task<ResponseDTO> DeleteAppUrl(int urlId)
        {
            return await repository.DeleteAppUrl(urlId);
        }
    }
}
