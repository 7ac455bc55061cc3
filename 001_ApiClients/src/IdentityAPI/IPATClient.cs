/*
 * Declares asynchronous management of personal access tokens: create, update, revoke, regenerate
 * with an expiration in days, and list by company.
 */
using IdentityService.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.IdentityAPI
{
    public interface IPATClient
    {
        Task<ResponseDTO<string>> CreateToken(PersonalAccessTokenDTO tokenDTO);
        Task<ResponseDTO<PersonalAccessTokenDTO>> UpdateToken(PersonalAccessTokenDTO tokenDTO);
        Task<ResponseDTO<bool>> RevokeToken(int tokenID);
        Task<ResponseDTO<string>> RegenerateToken(int tokenID, int expirationDays);
        /// <summary>
        /// Unlike the other members, GetTokens returns a bare list with no ResponseDTO wrapper.
        /// </summary>
        Task<List<PersonalAccessTokenDTO>> GetTokens(int companyID);
    }
}
