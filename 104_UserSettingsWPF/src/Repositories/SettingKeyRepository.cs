/*
 * Sends setting key reads and edits to the "/v1/UserSettings" route under apiUrl, one HTTP call
 * per method, and returns the deserialized ResponseDTO. Create and update send the whole key as
 * JSON.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UserSettingsService.Contracts.DTOs;
using UserSettingsWPF.Interfaces.Repositories;

namespace UserSettingsWPF.Repositories
{
    public class SettingKeyRepository : UserSettingsApi, ISettingKeyRepository
    {
        public SettingKeyRepository(HttpClient client, IConfiguration configuration) : base(client, configuration)
        {
        }

        public Task<ResponseDTO<List<SettingKeyDTO>>> GetSettingKeys() => Get<ResponseDTO<List<SettingKeyDTO>>>($"{apiUrl}/v1/UserSettings");

        public Task<ResponseDTO<SettingKeyDTO>> CreateSettingKey(SettingKeyDTO value) => Post($"{apiUrl}/v1/UserSettings", value);

        // The row to change is named by the Id in the body.
        public Task<ResponseDTO<SettingKeyDTO>> UpdateSettingKey(SettingKeyDTO value) => Put($"{apiUrl}/v1/UserSettings", value);

        /// <summary>
        /// The key to delete travels in the path, e.g. id 7 gives ".../v1/UserSettings/7".
        /// </summary>
        public Task<ResponseDTO> DeleteSettingKey(int id) => Delete($"{apiUrl}/v1/UserSettings/{id}");
    }
}
