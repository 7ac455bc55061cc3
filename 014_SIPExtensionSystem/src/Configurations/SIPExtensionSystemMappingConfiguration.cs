using AutoMapper;
using ErpService.Contracts.DTO;
using SIPExtensionSystem.Contracts.DTOs;
using SIPExtensionSystem.Models;
using SIPExtensionSystem.Presentation;

namespace SIPExtensionSystem.Configurations
{
    /// <summary>
    /// Pairs the presentation models with their DTOs by member name. ObjectState, the display
    /// names and ValidationError are screen-only. Both history sources map onto one history row
    /// type; a legacy row's TableRowId is the extension id.
    /// </summary>
    public class SIPExtensionSystemMappingConfiguration : Profile
    {
        public SIPExtensionSystemMappingConfiguration()
        {
            CreateMap<SIPExtensionDTO, SIPExtension>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ForMember(d => d.EmployeeName, o => o.Ignore())
                .ForMember(d => d.MobileNumberName, o => o.Ignore())
                .ForMember(d => d.StateName, o => o.Ignore())
                .ForMember(d => d.AccountNumberName, o => o.Ignore())
                .ForMember(d => d.PhoneTypeName, o => o.Ignore())
                .ForMember(d => d.ValidationError, o => o.Ignore())
                .ReverseMap();
            CreateMap<SIPExtensionHistoryDTO, SIPExtensionHistory>();
            CreateMap<DataHistoryDTO, SIPExtensionHistory>()
                .ForMember(d => d.SIPExtensionId, o => o.MapFrom(s => s.TableRowId ?? 0));
        }
    }
}
