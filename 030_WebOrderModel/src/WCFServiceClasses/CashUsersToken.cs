/*
 * Keeps a process-wide cache of signed-in users keyed by a random GUID token, and checks
 * RSA-signed JWT identity tokens against PublicKey. CreateToken runs once per HTTP request: it
 * builds a UserData with an expiry, adds it to Users, and caches an AccessUser derived from the
 * request's identity JWT under the same key. It also records the GUID in the request's Items under
 * "token", where GetUserData later finds it. StoreIdentityToken must put the JWT into Items first,
 * or no AccessUser is cached. Expired Users entries are pruned once the creation counter reaches
 * 100.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using WebOrderDB;

namespace WebOrderModel.WCFServiceClasses
{
    public class CashUsersToken
    {
        /// <summary>
        /// RSA public key in XML form, read on every validation. It must be set before any token is
        /// checked, or RSA.FromXmlString fails.
        /// </summary>
        public static string PublicKey { get; set; }

        /// <summary>
        /// Finds the current request's GUID in Users. An unknown GUID makes the indexer throw, and
        /// that exception, like any other here, is turned into null.
        /// </summary>
        public static UserData GetUserData()
        {
            try
            {
                if (HttpContext.Current.Items["token"] == null)
                {
                    return null;
                }
                lock (Users)
                {
                    return Users[HttpContext.Current.Items["token"].ToString()];
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Puts the JWT under the fixed key "IdentityToken". Items lives only for the current
        /// request, so this must run in each request before CreateToken.
        /// </summary>
        public static void StoreIdentityToken(string jwtToken)
        {
            if (!HttpContext.Current.Items.Contains(jwtToken))
            {
                HttpContext.Current.Items.Add("IdentityToken", jwtToken);
            }
        }

        /// <summary>
        /// ValidateToken throws when the signature, issuer, audience, lifetime or format fails. A
        /// missing or non-numeric operator, employee or company claim becomes -1: a WLOperatorID
        /// claim of "12" gives 12, and an absent one gives -1.
        /// </summary>
        public static AccessUser GetAccessUser(string jwtToken)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var validationParameters = GetValidationParameters();

            tokenHandler.ValidateToken(jwtToken, validationParameters, out SecurityToken validatedToken);
            if (validatedToken == null)
            {
                if (HttpContext.Current.Items.Contains(jwtToken))
                {
                    HttpContext.Current.Items.Remove(jwtToken);
                }
                return null;
            }

            // A validated token of any other type yields null.
            var jwtSecurityToken = validatedToken as JwtSecurityToken;
            if (jwtSecurityToken == null)
            {
                return null;
            }
            else
            {
                var stw_operatorID = jwtSecurityToken.Claims.Where(x => x.Type == "WLOperatorID").FirstOrDefault()?.Value;
                if (!int.TryParse(stw_operatorID, out int wlOperatorId))
                {
                    wlOperatorId = -1;
                }
                var stw_employeeID = jwtSecurityToken.Claims.Where(x => x.Type == "EmployeeID").FirstOrDefault()?.Value;
                if (!int.TryParse(stw_employeeID, out int employeeId))
                {
                    employeeId = -1;
                }
                var stw_companyID = jwtSecurityToken.Claims.Where(x => x.Type == "EmployeeCompanyID").FirstOrDefault()?.Value;
                if (!int.TryParse(stw_companyID, out int companyId))
                {
                    companyId = -1;
                }
                var userName = jwtSecurityToken.Claims.Where(x => x.Type == "EmployeeUserName").FirstOrDefault()?.Value;
                // One "RF" claim per role function. Each value is parsed with int.Parse, so a
                // non-numeric value throws FormatException.
                var roles = jwtSecurityToken.Claims.Where(x => x.Type == "RF").Select(x => int.Parse(x.Value)).ToList();
                return new AccessUser { WlOperatorId = wlOperatorId, EmployeeId = employeeId, CompanyID = companyId, UserName = userName, RoleFunctions = roles };
            }
        }

        /// <summary>
        /// Returns without caching anything when the request has no valid identity token or no
        /// AccessUser could be built.
        /// </summary>
        private static void StoreAccessUser(string userToken)
        {
            string jwtToken = GetIdentityToken();
            if (string.IsNullOrEmpty(jwtToken))
            {
                return;
            }

            var tmp = GetAccessUser(jwtToken);

            if (tmp == null)
            {
                return;
            }
            lock (AccessUsers)
            {
                if (!AccessUsers.ContainsKey(userToken))
                {
                    AccessUsers.Remove(userToken);
                }
                AccessUsers.Add(userToken, tmp);
            }
        }

        /// <summary>
        /// Returns the stored JWT only if it still validates. Both a missing and an invalid token
        /// give an empty string, so callers cannot tell the two apart.
        /// </summary>
        public static string GetIdentityToken()
        {
            if (HttpContext.Current.Items.Contains("IdentityToken"))
            {
                if (IsIdentityTokenValid(HttpContext.Current.Items["IdentityToken"].ToString()))
                {
                    return HttpContext.Current.Items["IdentityToken"].ToString();
                }
                else
                {
                    return "";//invalid token ,logout frontend
                }
            }
            return "";
        }

        /// <summary>
        /// Any validation exception, such as a bad signature, an expired token or a malformed
        /// string, is caught and reported as false.
        /// </summary>
        public static bool IsIdentityTokenValid(string jwtToken)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var validationParameters = GetValidationParameters();

            SecurityToken validatedToken;
            try
            {
                tokenHandler.ValidateToken(jwtToken, validationParameters, out validatedToken);
            }
            catch (Exception)
            {
                validatedToken = null;
            }
            if (validatedToken == null)
            {
                //invalid token
                if (HttpContext.Current.Items.Contains(jwtToken))
                {
                    HttpContext.Current.Items.Remove(jwtToken);
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Builds a new RSA key from PublicKey on each call. Tokens must be signed, must carry an
        /// expiry, and must have the issuer "IdentityIssuer" and one of the two listed audiences.
        /// </summary>
        private static TokenValidationParameters GetValidationParameters()
        {
            RSA rsa = RSA.Create();
            rsa.FromXmlString(PublicKey);
            var key = new RsaSecurityKey(rsa);
            return new TokenValidationParameters()
            {
                ValidAudiences = new List<string> { "ipoffice", "WebOrderService" },
                ValidIssuer = "IdentityIssuer",
                IssuerSigningKey = key,
                ValidateAudience = true,
                ValidateIssuer = true,
                RequireSignedTokens = true,
                ValidateIssuerSigningKey = true,
                RequireExpirationTime = true
            };
        }

        /// <summary>
        /// These are shared by all requests, so each is locked wherever it is read or written.
        /// </summary>
        internal static volatile int counter = 0;
        /// <summary>
        /// Maps the GUID token to its user. Entries leave only through RemoveExpireds or when
        /// CheckToken finds them expired.
        /// </summary>
        public static Dictionary<string, UserData> Users = new Dictionary<string, UserData>();
        /// <summary>
        /// Filled by StoreAccessUser under the same GUID as Users. RemoveExpireds prunes Users
        /// only, not this dictionary.
        /// </summary>
        public static Dictionary<string, AccessUser> AccessUsers = new Dictionary<string, AccessUser>();

        /// <summary>
        /// If the request already has a "token" item, the existing user is reused and no new entry
        /// is made. Result must expose a writable Token property, which is set through dynamic
        /// binding and fails at run time otherwise. ExpireHours of 8 gives an expiry eight hours
        /// from now.
        /// </summary>
        public static UserData CreateToken(object Result, int EmployeeID, string UserName, zalmenixSystem ZalmenixSystem, int Role, int? WLOperatorID, bool AllCompanies, int ExpireHours)
        {
            UserData u;
            if (!HttpContext.Current.Items.Contains("token"))
            {
                // Each new token counts toward the pruning threshold checked in RemoveExpireds.
                counter++;
                RemoveExpireds();
                u = new UserData();
                u.EmployeeID = EmployeeID;
                u.UserName = UserName;
                u.zalmenixSystem = ZalmenixSystem;
                u.Role = Role;
                // WLOperatorID stays 0 when no value is passed.
                if (WLOperatorID.HasValue)
                {
                    u.WLOperatorID = WLOperatorID.Value;
                }
                u.AllCompanies = AllCompanies;
                u.Token = Guid.NewGuid().ToString();
                u.ExpireDate = DateTime.Now.AddHours(ExpireHours);

                lock (Users)
                {
                    Users.Add(u.Token, u);
                }
                // Uses the same GUID so Users and AccessUsers share the key.
                StoreAccessUser(u.Token);

                // Lets GetUserData find this user later in the same request, and makes a second
                // CreateToken call in the request reuse it.
                HttpContext.Current.Items.Add("token", u.Token);
            }
            else
            {
                u = GetUserData();
            }

            ((dynamic)Result).Token = u.Token;
            return u;
        }

        /// <summary>
        /// Reads counter once without the lock to skip locking cheaply, then again inside it, so
        /// two threads that both pass the first check do not both prune. The 100th CreateToken call
        /// resets counter to 0 and removes every user whose ExpireDate is not after now. Calls from
        /// CheckToken do nothing until that count is reached.
        /// </summary>
        public static void RemoveExpireds()
        {
            if (counter >= 100)
            {
                lock (Users)
                {
                    if (counter >= 100)
                    {
                        counter = 0;
                        // The expired entries are copied to an array first, because a Dictionary
                        // cannot be changed while it is being enumerated.
                        var list = Users.Where(p => p.Value.ExpireDate <= DateTime.Now).ToArray();
                        foreach (var item in list)
                        {
                            Users.Remove(item.Key);
                        }
                    }
                }
            }
        }
    }
}
