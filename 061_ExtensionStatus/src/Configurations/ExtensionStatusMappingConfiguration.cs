using AutoMapper;
using SIPExtensionSystem.Contracts.DTOs;
using System;

namespace ExtensionStatus.Configurations
{
    /// <summary>
    /// Maps SIP extensions to grid rows by member name. LastConfig is the extension's LastContact
    /// text, read as a date and shifted to local time; a blank LastContact leaves it unset.
    /// </summary>
    public class ExtensionStatusMappingConfiguration : Profile
    {
        public ExtensionStatusMappingConfiguration()
        {
            CreateMap<SIPExtensionDTO, Presentation.ExtensionStatus>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ForMember(d => d.LastConfig, o => o.MapFrom(s => string.IsNullOrEmpty(s.LastContact) ? default(DateTime) : Convert.ToDateTime(s.LastContact).ToLocalTime()));
        }
    }
}
