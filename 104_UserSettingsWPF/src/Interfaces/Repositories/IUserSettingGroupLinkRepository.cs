/*
 * Data access for the links of user setting groups as UserSettingsService DTOs: list everything,
 * create, update, and delete by id, with no company scope.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using UserSettingsService.Contracts.DTOs;

namespace UserSettingsWPF.Interfaces.Repositories
{
    public interface IUserSettingGroupLinkRepository
    {
        Task<ResponseDTO<List<UserSettingGroupLinkDTO>>> GetGroupLinks();
        Task<ResponseDTO<UserSettingGroupLinkDTO>> CreateGroupLink(UserSettingGroupLinkDTO value);
        Task<ResponseDTO<UserSettingGroupLinkDTO>> UpdateGroupLink(UserSettingGroupLinkDTO value);
        Task<ResponseDTO> DeleteGroupLink(int id);
    }
}
