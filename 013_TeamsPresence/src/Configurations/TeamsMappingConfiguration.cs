using AutoMapper;
using TeamsPresence.Contracts.DTOs;
using TeamsPresence.Presentation;

namespace TeamsPresence.Configurations;

/// <summary>
/// AutoMapper profile from the Teams presence DTOs to the grid rows.
/// </summary>
public class TeamsMappingConfiguration : Profile
{
    public TeamsMappingConfiguration()
    {
        // A staff member with a Graph id was found in the company's tenant.
        CreateMap<EmployeeDTO, Employee>()
            .ForMember(x => x.InTenant, opt => opt.MapFrom(x => !string.IsNullOrEmpty(x.GraphId)));

        // Activity and Availability come as raw ints and are shown by their enum names.
        CreateMap<PresenceLogDTO, PresenceLog>();
    }
}
