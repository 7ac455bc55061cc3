using AutoMapper;
using HubSpot.Presentations;
using HubSpotIntegration.Contracts.DTOs;

namespace HubSpot.Configurations
{
    /// <summary>
    /// AutoMapper profile between the gateway DTOs and the screen models. ObjectState lives only
    /// on the screen side; a row mapped from the gateway starts Unchanged.
    /// </summary>
    public class HubSpotMappingConfiguration : Profile
    {
        public HubSpotMappingConfiguration()
        {
            CreateMap<AppDTO, App>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ReverseMap();

            CreateMap<AppUrlDTO, AppUrl>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ReverseMap();

            CreateMap<SynchronizationLogDTO, SynchronizationLog>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore());
        }
    }
}
