/*
 * Reads and edits setting groups through the "/v1/UserSettingGroups" route under apiUrl. Each
 * method issues a single HTTP request and returns the response body deserialized as a ResponseDTO.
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
    public class UserSettingGroupRepository : UserSettingsApi, IUserSettingGroupRepository
    {
        public UserSettingGroupRepository(HttpClient client, IConfiguration configuration) : base(client, configuration)
        {
        }

        public Task<ResponseDTO<List<UserSettingGroupDTO>>> GetGroups() => Get<ResponseDTO<List<UserSettingGroupDTO>>>($"{apiUrl}/v1/UserSettingGroups");

        /// <summary>
        /// Fetches one group by putting its id in the path; the list call above uses the same route
        /// without an id.
        /// </summary>
        public Task<ResponseDTO<UserSettingGroupDTO>> GetGroup(int id) => Get<ResponseDTO<UserSettingGroupDTO>>($"{apiUrl}/v1/UserSettingGroups/{id}");

        public Task<ResponseDTO<UserSettingGroupDTO>> CreateGroup(UserSettingGroupDTO value) => Post($"{apiUrl}/v1/UserSettingGroups", value);

        // The row to change is named by the Id in the body.
        public Task<ResponseDTO<UserSettingGroupDTO>> UpdateGroup(UserSettingGroupDTO value) => Put($"{apiUrl}/v1/UserSettingGroups", value);

        /// <summary>
        /// The id goes in the path, e.g. id 3 gives ".../v1/UserSettingGroups/3".
        /// </summary>
        public Task<ResponseDTO> DeleteGroup(int id) => Delete($"{apiUrl}/v1/UserSettingGroups/{id}");
    }
}
