using AutoMapper;
using EventManagement.Presentations;
using Mobiles.Contracts.DTOs;

namespace EventManagement.Configurations
{
    /// <summary>
    /// Two-way map between the service's event type and the screen's, matched by member name;
    /// ObjectState stays on the screen side.
    /// </summary>
    public class EventManagementMappingConfiguration : Profile
    {
        public EventManagementMappingConfiguration()
        {
            CreateMap<MobileEventTypesDTO, MobileEventTypes>().ReverseMap();
        }
    }
}
