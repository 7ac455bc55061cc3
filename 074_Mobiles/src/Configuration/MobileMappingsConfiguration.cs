/*
 * Defines AutoMapper maps between contract DTOs and presentation types; every map runs both ways
 * through ReverseMap, and members pair up by matching names.
 */
using AutoMapper;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;

namespace Mobiles.Configuration
{
    public class MobileMappingsConfiguration : Profile
    {
        public MobileMappingsConfiguration()
        {
            CreateMap<NetworkOperatorUpdateLogServiceDTO, NetworkOperatorUpdateLogService>().ReverseMap();
            CreateMap<NetworkOperatorUpdateLogDTO, NetworkOperatorUpdateLog>().ReverseMap();
            CreateMap<MobileDTO, Mobile>().ReverseMap();
            CreateMap<MobileEventTypesDTO, MobileEventTypes>().ReverseMap();
            // The names differ here, so the DTO's Deactivated is taken from Closed explicitly.
            CreateMap<MobileSmartWatch, MobileSmartWatchDTO>()
                .ForMember(dest => dest.Deactivated, opt => opt.MapFrom(src => src.Closed)).ReverseMap();
        }
    }
}
