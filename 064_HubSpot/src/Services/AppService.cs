/*
 * Sits between the view model and IAppRepository and uses AutoMapper to translate between the
 * presentation App and the contract AppDTO. On a failed repository result it copies only the
 * errors into a new ResponseDTO<App>. On success it maps the returned data. Delete passes the
 * repository result through unchanged.
 */
using AutoMapper;
using CommonDTO;
using HubSpot.Interfaces.Repositories;
using HubSpot.Interfaces.Services;
using HubSpot.Presentations;
using System.Threading.Tasks;

namespace HubSpot.Services
{
    public class AppService : IAppService
    {
        private readonly IAppRepository repository;
        private readonly IMapper mapper;

        public AppService(IAppRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<App>> GetApp(int wlOperatorId)
        {
            var response = await repository.GetApp(wlOperatorId);
            // Data is mapped only on success, so a failed payload never reaches the mapper.
            if (response.Success == false)
                return new ResponseDTO<App>(response.Errors);

            return new ResponseDTO<App>(mapper.Map<App>(response.Data));
        }

        public async Task<ResponseDTO<App>> CreateApp(App app)
        {
            // The app is mapped to the contract DTO for sending, and the gateway's answer is
            // mapped back. The caller gets a new App built from the response, not its own input
            // object.
            var response = await repository.CreateApp(mapper.Map<HubSpotIntegration.Contracts.DTOs.AppDTO>(app));
            if (response.Success == false)
                return new ResponseDTO<App>(response.Errors);

            return new ResponseDTO<App>(mapper.Map<App>(response.Data));
        }

        public async Task<ResponseDTO<App>> UpdateApp(App app)
        {
            var response = await repository.UpdateApp(mapper.Map<HubSpotIntegration.Contracts.DTOs.AppDTO>(app));
            if (response.Success == false)
                return new ResponseDTO<App>(response.Errors);

            return new ResponseDTO<App>(mapper.Map<App>(response.Data));
        }

        public async Task<ResponseDTO> DeleteApp(int wlOperatorId)
        {
            return await repository.DeleteApp(wlOperatorId);
        }
    }
}
