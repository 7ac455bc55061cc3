using AutoMapper;
using SIPExtensionStates.Models;
using SIPExtensionStates.Presentation;
using SIPExtensionSystem.Contracts.DTOs;

namespace SIPExtensionStates.Configurations
{
    /// <summary>
    /// Pairs the presentation models with their DTOs by member name. ObjectState is screen-only.
    /// </summary>
    public class SIPExtensionStatesMappingConfiguration : Profile
    {
        public SIPExtensionStatesMappingConfiguration()
        {
            CreateMap<SIPExtensionStateDTO, SIPExtensionState>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ReverseMap();
            CreateMap<SIPExtensionStateHistoryDTO, SIPExtensionStateHistory>();
        }
    }
}
