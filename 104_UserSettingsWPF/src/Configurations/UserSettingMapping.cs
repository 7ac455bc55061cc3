using AutoMapper;
using UserSettingsService.Contracts.DTOs;
using UserSettingsWPF.Presentations;

namespace UserSettingsWPF.Configurations
{
    /// <summary>
    /// Maps the user settings service's DTOs to the grid rows and back by member name. The row
    /// state and the link's display names are set by the list view models, not mapped.
    /// </summary>
    public class UserSettingMapping : Profile
    {
        public UserSettingMapping()
        {
            CreateMap<SettingKeyDTO, SettingKey>()
                .ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<SettingKey, SettingKeyDTO>();

            CreateMap<UserSettingGroupDTO, UserSettingGroup>()
                .ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<UserSettingGroup, UserSettingGroupDTO>();

            CreateMap<UserSettingGroupLinkDTO, UserSettingGroupLink>()
                .ForMember(d => d.ObjectState, o => o.Ignore())
                .ForMember(d => d.GroupName, o => o.Ignore())
                .ForMember(d => d.SettingName, o => o.Ignore());
            CreateMap<UserSettingGroupLink, UserSettingGroupLinkDTO>();
        }
    }
}
