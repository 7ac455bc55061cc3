/*
 * Reads and edits group-to-setting links through the "/v1/UserSettingGroupLinks" route under
 * apiUrl. Each method is one HTTP call whose JSON body comes back as a ResponseDTO, and the caller
 * reads success or failure from that DTO.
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
    public class UserSettingGroupLinkRepository : UserSettingsApi, IUserSettingGroupLinkRepository
    {
        public UserSettingGroupLinkRepository(HttpClient client, IConfiguration configuration) : base(client, configuration)
        {
        }

        public Task<ResponseDTO<List<UserSettingGroupLinkDTO>>> GetGroupLinks() => Get<ResponseDTO<List<UserSettingGroupLinkDTO>>>($"{apiUrl}/v1/UserSettingGroupLinks");

        public Task<ResponseDTO<UserSettingGroupLinkDTO>> CreateGroupLink(UserSettingGroupLinkDTO value) => Post($"{apiUrl}/v1/UserSettingGroupLinks", value);

        // The row to change is named by the Id in the body.
        public Task<ResponseDTO<UserSettingGroupLinkDTO>> UpdateGroupLink(UserSettingGroupLinkDTO value) => Put($"{apiUrl}/v1/UserSettingGroupLinks", value);

        /// <summary>
        /// Unlike update, delete names the link by the id in the path instead of sending a body.
        /// </summary>
        public Task<ResponseDTO> DeleteGroupLink(int id) => Delete($"{apiUrl}/v1/UserSettingGroupLinks/{id}");
    }
}
