/*
 * Data access for setting keys as UserSettingsService DTOs. Unlike the speed dial repositories,
 * nothing is scoped by company, and delete takes only the key's id.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using UserSettingsService.Contracts.DTOs;

namespace UserSettingsWPF.Interfaces.Repositories
{
    public interface ISettingKeyRepository
    {
        Task<ResponseDTO<List<SettingKeyDTO>>> GetSettingKeys();
        Task<ResponseDTO<SettingKeyDTO>> CreateSettingKey(SettingKeyDTO value);
        Task<ResponseDTO<SettingKeyDTO>> UpdateSettingKey(SettingKeyDTO value);
        Task<ResponseDTO> DeleteSettingKey(int id);
    }
}
