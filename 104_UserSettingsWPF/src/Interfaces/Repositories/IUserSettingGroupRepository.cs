/*
 * Data access for user setting groups as UserSettingsService DTOs. Besides the full list it can
 * read a single group by id, and no call is scoped by company.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using UserSettingsService.Contracts.DTOs;

namespace UserSettingsWPF.Interfaces.Repositories
{
    public interface IUserSettingGroupRepository
    {
        Task<ResponseDTO<List<UserSettingGroupDTO>>> GetGroups();
        Task<ResponseDTO<UserSettingGroupDTO>> GetGroup(int id);
        Task<ResponseDTO<UserSettingGroupDTO>> CreateGroup(UserSettingGroupDTO value);
        Task<ResponseDTO<UserSettingGroupDTO>> UpdateGroup(UserSettingGroupDTO value);
        Task<ResponseDTO> DeleteGroup(int id);
    }
}
