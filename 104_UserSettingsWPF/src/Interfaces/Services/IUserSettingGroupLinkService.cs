/*
 * Presentation-level counterpart of IUserSettingGroupLinkRepository, working in
 * UserSettingGroupLink rows. Create and update take the row, and delete takes its id.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using UserSettingsWPF.Presentations;

namespace UserSettingsWPF.Interfaces.Services
{
    public interface IUserSettingGroupLinkService
    {
        Task<ResponseDTO<List<UserSettingGroupLink>>> GetGroupLinks();
        Task<ResponseDTO<UserSettingGroupLink>> CreateGroupLink(UserSettingGroupLink value);
        Task<ResponseDTO<UserSettingGroupLink>> UpdateGroupLink(UserSettingGroupLink value);
        Task<ResponseDTO> DeleteGroupLink(int id);
    }
}
