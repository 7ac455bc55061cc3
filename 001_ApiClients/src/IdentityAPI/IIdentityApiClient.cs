/*
 * Declares asynchronous identity-user maintenance by employee id: deletion, updating username and
 * email address, sending reset tokens and expiring refresh tokens.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IDENTITY_DTO = IdentityService.DTO;

namespace ApiClients.IdentityAPI
{
    public interface IIdentityApiClient
    {
        Task<bool> DeleteIdentityUser(int employeeID);
        /// <summary>
        /// Takes a list of UserResetDetails with one scheduledDate for the whole batch.
        /// </summary>
        Task<IDENTITY_DTO.ResponseResult<bool>> SendResetTokenAsync(List<IDENTITY_DTO.UserResetDetails> employeeIDs, DateTime scheduledDate);
        Task<bool> UpdateIdentityUser(int employeeID, string username, string emailaddress);
        Task<IDENTITY_DTO.ResponseResult<bool>> ExpireUserRefreshTokens(int employeeID, DateTime value);
    }
}
