using AutoMapper;
using PhoneActionAutomations.Presentations;
using PhoneActionsHandler.Contracts.DTOs;

namespace PhoneActionAutomations.Configurations
{
    /// <summary>
    /// Maps the phone action handler's DTOs to the presentation rows and back by member name. Row
    /// state and display-only fields (names, employee list) are set by the view models, not mapped.
    /// </summary>
    public class PhoneActionMapperConfiguration : Profile
    {
        public PhoneActionMapperConfiguration()
        {
            CreateMap<PhoneAutomationDTO, PhoneAutomation>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ForMember(d => d.EmployeeName, o => o.Ignore())
                .ForMember(d => d.CallDirectionName, o => o.Ignore())
                .ForMember(d => d.StartTypeName, o => o.Ignore())
                .ForMember(d => d.Employees, o => o.Ignore());
            CreateMap<PhoneAutomation, PhoneAutomationDTO>();

            CreateMap<PhoneAutomationActionDTO, PhoneAutomationAction>()
                .ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<PhoneAutomationAction, PhoneAutomationActionDTO>();

            CreateMap<PhoneAutomationExtensionDTO, PhoneAutomationExtension>()
                .ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<PhoneAutomationExtension, PhoneAutomationExtensionDTO>();

            CreateMap<ActionLogDTO, ActionLog>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ForMember(d => d.EmployeeName, o => o.Ignore())
                .ForMember(d => d.PhoneAutomationName, o => o.Ignore());

            CreateMap<PhoneAutomationHistoryDTO, PhoneAutomationHistory>();
        }
    }
}
