/*
 * Contract for fetching the current user's claims, optionally for an audience.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;

namespace Authentication.ClaimClient
{
    public interface IUserClaimClient
    {
        Task<List<ClaimDTO>> GetUserClaims(string audience = null);
    }
}
