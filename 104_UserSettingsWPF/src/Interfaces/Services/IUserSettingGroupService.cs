/*
 * Presentation-level counterpart of IUserSettingGroupRepository, working in UserSettingGroup rows
 * and including the single-group read by id. Delete returns only a ResponseDTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using UserSettingsWPF.Presentations;

namespace UserSettingsWPF.Interfaces.Services
{
    public interface IUserSettingGroupService
    {
        Task<ResponseDTO<List<UserSettingGroup>>> GetGroups();
        Task<ResponseDTO<UserSettingGroup>> GetGroup(int id);
        Task<ResponseDTO<UserSettingGroup>> CreateGroup(UserSettingGroup value);
        Task<ResponseDTO<UserSettingGroup>> UpdateGroup(UserSettingGroup value);
        Task<ResponseDTO> DeleteGroup(int id);
    }
}
