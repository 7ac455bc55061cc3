using AutoMapper;
using CloudFactorySystem.Contracts.DTOs;
using GarbeVia.Presentations;

namespace GarbeVia.Configurations;

/// <summary>
/// Two-way maps between the service's product mapping and token and the screens' rows, matched by
/// member name; ObjectState and the looked-up display names stay on the screen side.
/// </summary>
public class CloudFactoryMappingConfiguration : Profile
{
    public CloudFactoryMappingConfiguration()
    {
        CreateMap<ProductCloudFactoryMappingDTO, ProductCloudFactoryMapping>().ReverseMap();
        CreateMap<CloudFactoryTokenDTO, CloudFactoryToken>().ReverseMap();
    }
}
