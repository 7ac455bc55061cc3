/*
 * Presentation-level counterpart of ISettingKeyRepository, passing SettingKey rows where the
 * repository takes SettingKeyDTO. Delete needs only the id.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using UserSettingsWPF.Presentations;

namespace UserSettingsWPF.Interfaces.Services
{
    public interface ISettingKeyService
    {
        Task<ResponseDTO<List<SettingKey>>> GetSettingKeys();
        Task<ResponseDTO<SettingKey>> CreateSettingKey(SettingKey value);
        Task<ResponseDTO<SettingKey>> UpdateSettingKey(SettingKey value);
        Task<ResponseDTO> DeleteSettingKey(int id);
    }
}
