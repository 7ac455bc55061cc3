/*
 * Keeps the signed-in user's token pair and permitted function ids, shared as one registered
 * instance. Login and RefreshLogin call ILoginClient's full or Basic endpoints according to
 * IdentityShortToken. On success, UpdateTokens writes the pair to IToken and the credential store
 * and takes function ids from the RF claims. UpdateUserClaims then replaces that list with claims
 * from IUserClaimClient. Token getters read through the store, and claim getters decode the access
 * token on each call.
 */
using Authentication.ClaimClient;
using CommonDTO;
using IdentityService.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Authentication
{
    public class TokenManager : ITokenManager
    {
        private List<int> authTokenFunctions = new List<int>();

        private readonly ICredentialStore credentialStore;
        private readonly IUserClaimClient claimClient;
        private readonly ILoginClient loginClient;

        private readonly IToken token;
        private readonly bool UseShortToken;

        public TokenManager(ILoginClient loginClient,
                            IToken token,
                            ICredentialStore credentialStore,
                            IUserClaimClient claimClient,
                            IConfiguration configuration)
        {
            this.credentialStore = credentialStore;
            this.claimClient = claimClient;
            this.loginClient = loginClient;
            this.token = token;
            UseShortToken = configuration.GetValue<bool>("IdentityShortToken", false);
        }

        /// <summary>
        /// Returns false without a network call when either token is blank, and false when the
        /// endpoint fails or reports no success. Only a successful result updates tokens and
        /// claims.
        /// </summary>
        public async Task<bool> RefreshLogin(string userAgent = null, string applicationVersion = null)
        {
            bool success = false;

            if (string.IsNullOrWhiteSpace(GetAccessToken()) || string.IsNullOrWhiteSpace(GetRefreshToken()))
            {
                return false;
            }
            ResponseResult<AuthResponse> result;

            if (UseShortToken)
            {
                result = await loginClient.RefreshTokenShortToken(GetAccessToken(), GetRefreshToken(), userAgent, applicationVersion);
            }
            else
            {
                result = await loginClient.RefreshToken(GetAccessToken(), GetRefreshToken(), userAgent, applicationVersion);
            }

            if (result.Result != null && result.Result.Success)
            {
                UpdateTokens(result.Result.Token, result.Result.RefreshToken);
                await UpdateUserClaims();
                success = true;
            }
            return success;
        }


        public async Task<bool> Login(string username, string password)
        {
            bool success = false;
            ResponseResult<AuthResponse> result;
            if (UseShortToken)
            {
                result = await loginClient.SignInUserShortToken(username, password);
            }
            else
            {
                result = await loginClient.SignInUser(username, password);
            }

            // A null Result means a non-success HTTP status, because LoginClient fills Result only
            // on success.
            if (result.Result == null)
            {
                return false;
            }
            else if (result.Result.Success)
            {
                UpdateTokens(result.Result.Token, result.Result.RefreshToken);
                // updating the user claims with null will automatically get the default audience from the configuration.
                await UpdateUserClaims();
                success = true;
            }
            else if (result.Result.LegacyFallbackAllowed)
            {
                throw new LegacyLoginException("Legacy user denied by identity");
            }

            return success;
        }

        /// <summary>
        /// Does nothing when both values equal the current ones, so the store write and claim
        /// parsing happen only on change. The fields are set before SetClaim because SetClaim reads
        /// the token back through GetAccessToken.
        /// </summary>
        public void UpdateTokens(string authToken, string refreshToken)
        {
            if (token.AccessToken != authToken || token.RefreshToken != refreshToken)
            {
                token.AccessToken = authToken;
                token.RefreshToken = refreshToken;
                credentialStore?.StoreTokens(authToken, refreshToken);
                SetClaim();
            }
        }

        public List<int> AuthTokenFunctions { get => authTokenFunctions; set => authTokenFunctions = value; }

        // Call from Application to get the token from the storage.
        public void GetStoredToken()
        {

            // The in-memory pair is passed as the store's fallback arguments. Only non-blank
            // stored values then overwrite memory, and function ids are re-derived only when an
            // access token is loaded.
            Token storedInfo = credentialStore?.GetTokens(token.AccessToken, token.RefreshToken);

            if (!string.IsNullOrWhiteSpace(storedInfo?.AccessToken))
            {
                token.AccessToken = storedInfo.AccessToken;
                SetClaim();
            }

            if (!string.IsNullOrWhiteSpace(storedInfo?.RefreshToken))
            {
                token.RefreshToken = storedInfo.RefreshToken;
            }
        }

        /// <summary>
        /// The function list becomes null rather than empty, so ValidateEmployeeAccessToFunction
        /// returns false for every id until claims are loaded again.
        /// </summary>
        public void ClearTokens()
        {
            token.AccessToken = null;
            token.RefreshToken = null;
            authTokenFunctions = null;
            credentialStore?.Clear();
        }

        /// <summary>
        /// Decodes the access token without validating it and parses every RF claim as an int; for
        /// example, RF claims "12" and "40" give [12, 40]. A non-numeric RF value makes int.Parse
        /// throw. A blank token, or one not read as a JwtSecurityToken, sets the list to null.
        /// </summary>
        public void SetClaim()
        {
            if (string.IsNullOrWhiteSpace(GetAccessToken()))
            {
                authTokenFunctions = null;
                return;
            }

            JwtSecurityToken handlerToken = new JwtSecurityTokenHandler().ReadToken(GetAccessToken()) as JwtSecurityToken;
            if (handlerToken == null)
            {
                authTokenFunctions = null;
                return;
            }

            List<int> functions = handlerToken.Claims
                .Where(x => x.Type == "RF")
                .Select(x => int.Parse(x.Value))
                .ToList();
            authTokenFunctions = functions;
        }

        // Utility - Validate this is a valid function
        public bool ValidateEmployeeAccessToFunction(int function)
        {
            if (AuthTokenFunctions != null && AuthTokenFunctions.Contains(function))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike IsAuthTokenTokenValid, this ignores expiry and only asks whether the access token
        /// decodes as a JWT.
        /// </summary>
        public bool HasIdentityToken()
        {
            if (string.IsNullOrWhiteSpace(GetAccessToken()))
            {
                return false;
            }

            if (new JwtSecurityTokenHandler().ReadToken(GetAccessToken()) is JwtSecurityToken handlerToken)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks only the decoded ValidTo against the current UTC time; a token whose ValidTo
        /// equals now still counts as valid.
        /// </summary>
        public bool IsAuthTokenTokenValid()
        {
            if (string.IsNullOrWhiteSpace(GetAccessToken()))
            {
                return false;
            }

            if (new JwtSecurityTokenHandler().ReadToken(GetAccessToken()) is JwtSecurityToken handlerToken && handlerToken.ValidTo >= DateTime.UtcNow)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads through the credential store with the in-memory pair as fallbacks. With no store
        /// set, this returns null even when the in-memory token holds a value.
        /// </summary>
        public string GetAccessToken()
        {
            Token info = credentialStore?.GetTokens(token.AccessToken, token.RefreshToken);
            if (info == null)
            {
                return null;
            }

            return info.AccessToken;
        }

        public string GetRefreshToken()
        {
            Token info = credentialStore?.GetTokens(token.AccessToken, token.RefreshToken);
            if (info == null)
            {
                return null;
            }
            return info.RefreshToken;
        }

        public string GetUsername()
        {
            return GetClaim("EmployeeUserName")?.ToString();
        }

        /// <summary>
        /// Returns the string value of the first claim of the given type. Returns null when there
        /// is no token, the token does not decode as a JWT, or the claim is absent.
        /// </summary>
        private object GetClaim(string type)
        {
            string accessToken = GetAccessToken();
            if (accessToken == null)
            {
                return null;
            }

            if (new JwtSecurityTokenHandler().ReadToken(accessToken) is not JwtSecurityToken securityToken)
            {
                return null;
            }

            return securityToken.Claims.Where(x => x.Type == type).FirstOrDefault()?.Value;
        }

        /// <summary>
        /// Returns -1 when the claim is missing or not an integer; for example, "57" gives 57 and
        /// "x7" gives -1. The employee id and operator id getters follow the same rule.
        /// </summary>
        public int GetEmployeeCompanyId()
        {
            var companyId = GetClaim("EmployeeCompanyID");
            if (companyId == null)
            {
                return -1;
            }

            if (!int.TryParse(companyId?.ToString(), out var id))
            {
                return -1;
            }

            return id;
        }

        public int GetEmployeeId()
        {
            var id = GetClaim("EmployeeID");
            if (id == null)
            {
                return -1;
            }

            if (!int.TryParse(id?.ToString(), out var eid))
            {
                return -1;
            }

            return eid;
        }

        public int GetEmployeeWLOperatorId()
        {
            var wloperatorid = GetClaim("WLOperatorID");
            if (wloperatorid == null)
            {
                return -1;
            }
            if (!int.TryParse(wloperatorid?.ToString(), out var id))
            {
                return -1;
            }

            return id;
        }

       
        /// <summary>
        /// Empties the current list in place first, which also affects any caller still holding it,
        /// then replaces it with the fetched values parsed as ints. These override the RF list
        /// taken from the token. A failed fetch yields an empty list, so every function check then
        /// fails.
        /// </summary>
        public async Task UpdateUserClaims(string audience = null)
        {
            AuthTokenFunctions?.Clear();
            List<ClaimDTO> claims = await claimClient.GetUserClaims(audience);
            AuthTokenFunctions = claims.Select(x => int.Parse(x.Value)).ToList();
        }

    }
}
