using AutoMapper;
using CloudFactorySystem.Contracts.DTOs;
using GarbeVia.Presentations;

namespace GarbeVia.Configurations;

/// <summary>
/// Two-way map between the service's product mapping and the grid row, matched by member name;
/// ObjectState and the looked-up display names stay on the grid side.
/// </summary>
public class CloudFactoryMappingConfiguration : Profile
{
    public CloudFactoryMappingConfiguration()
    {
        CreateMap<ProductCloudFactoryMappingDTO, ProductCloudFactoryMapping>().ReverseMap();
    }
}
