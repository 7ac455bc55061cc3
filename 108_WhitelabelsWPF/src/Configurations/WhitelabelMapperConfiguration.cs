using AutoMapper;
using WhitelabelService.Contracts.DTOs;
using WhitelabelsWPF.Presentations;

namespace WhitelabelsWPF.Configurations
{
    /// <summary>
    /// AutoMapper profile between the whitelabel service's config value DTO and the screen model.
    /// The website name and the ObjectState live only on the screen side and are set by the list.
    /// </summary>
    public class WhitelabelMapperConfiguration : Profile
    {
        public WhitelabelMapperConfiguration()
        {
            CreateMap<WLWebsiteConfigValueDTO, WLWebsiteConfigValue>()
                .ForMember(x => x.ObjectState, opt => opt.Ignore())
                .ForMember(x => x.WLWebsiteConfigName, opt => opt.Ignore())
                .ReverseMap();
        }
    }
}
