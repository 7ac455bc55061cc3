// Stand-in for the company's REST services: the identity service's sign-in, token refresh and claims calls, and its copy of an employee to white labels.
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.IdentityModel.Tokens;

namespace Services
{
    /// <summary>
    /// Issues signed JWTs for the user that signs in. Users are the items of the family
    /// "{IdentityURL}/api/Auth/Users" (seeded or posted): { "userName", "password", "employeeId",
    /// "companyId", "wlOperatorId", "name", "email", "functions": [ids] }. A user name not kept there
    /// signs in with any non-empty password and is kept from then on (without a password); a kept
    /// user with a password must give that password.
    /// </summary>
    internal sealed class IdentityStandIn
    {
        private static readonly TimeSpan TokenLifetime = TimeSpan.FromMinutes(60);

        private readonly RestStore store;
        private readonly SymmetricSecurityKey key;
        private readonly Dictionary<string, Session> refreshTokens = new Dictionary<string, Session>();
        private readonly object gate = new object();

        private sealed class Session
        {
            public string UsersPath;
            public string UserName;
            public string WlOperatorId;
        }

        public IdentityStandIn(RestStore store)
        {
            this.store = store;
            var secret = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(secret);
            }
            key = new SymmetricSecurityKey(secret);
        }

        /// <summary>POST …/api/Auth/ and …/api/Auth/Basic with an AuthRequest.</summary>
        public (int Status, JsonNode Body) SignIn(string prefix, JsonObject request)
        {
            string userName = request == null ? null : Json.Text(request, "Username");
            string password = request == null ? null : Json.Text(request, "Password");
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                return Refused();
            }

            string usersPath = prefix + "/api/auth/users";
            JsonObject user = FindUser(usersPath, userName);
            string kept = user == null ? null : Json.Text(user, "password");
            if (!string.IsNullOrEmpty(kept) && kept != password)
            {
                return Refused();
            }
            string wlOperatorId = Json.Text(request, "WlOperatorId");
            lock (gate)
            {
                user = FindUser(usersPath, userName)
                       ?? store.Add(usersPath, new JsonObject { ["id"] = 0, ["userName"] = userName, ["wlOperatorId"] = int.TryParse(wlOperatorId, out int wl) ? wl : (int?)null });
            }
            return (200, Issue(new Session { UsersPath = usersPath, UserName = userName, WlOperatorId = wlOperatorId }, user));
        }

        /// <summary>POST …/api/Auth/Refresh and …/Refresh/Basic: a kept refresh token buys a new pair, once.</summary>
        public (int Status, JsonNode Body) Refresh(JsonObject request)
        {
            string refreshToken = request == null ? null : Json.Text(request, "RefreshToken");
            Session session;
            lock (gate)
            {
                if (refreshToken == null || !refreshTokens.TryGetValue(refreshToken, out session))
                {
                    return Refused();
                }
                refreshTokens.Remove(refreshToken);
            }
            JsonObject user = FindUser(session.UsersPath, session.UserName);
            return user == null ? Refused() : (200, Issue(session, user));
        }

        /// <summary>GET …/api/Claims/UserClaims: the signed-in user's functions as "RF" claims.</summary>
        public (int Status, JsonNode Body) UserClaims(string prefix, string authorization)
        {
            JwtSecurityToken token = Validate(authorization);
            string userName = token?.Claims.FirstOrDefault(c => c.Type == "EmployeeUserName")?.Value;
            JsonObject user = userName == null ? null : FindUser(prefix + "/api/auth/users", userName);
            if (user == null)
            {
                return (401, null);
            }
            var claims = Functions(user).Select(f => (JsonNode)new JsonObject { ["subject"] = userName, ["type"] = "RF", ["value"] = f });
            return (200, new JsonArray(claims.ToArray()));
        }

        /// <summary>POST …/api/Identity/SendPasswordResetTokenFromLogin: true when the login is a kept user.</summary>
        public (int Status, JsonNode Body) SendPasswordReset(string prefix, JsonObject request)
        {
            string login = request == null ? null : Json.Text(request, "Login");
            return (200, JsonValue.Create(login != null && FindUser(prefix + "/api/auth/users", login) != null));
        }

        /// <summary>
        /// POST …/api/Employees/CopyEmployeesWL/{employeeId} with white-label ids: the employee kept
        /// under "…/api/Employees" is copied to each white label, each copy kept there as a new
        /// employee (an id of its own, that white label's wlOperatorId); the copies are answered.
        /// An employee not kept there is a 404.
        /// </summary>
        public (int Status, JsonNode Body) CopyEmployee(string prefix, string employeeId, JsonArray whitelabels)
        {
            string employeesPath = prefix + "/api/employees";
            JsonObject employee = store.Where(employeesPath, e => Json.Same(Json.Text(e, "id"), employeeId)).FirstOrDefault();
            if (employee == null || whitelabels == null)
            {
                return (404, null);
            }
            var copies = new JsonArray();
            foreach (JsonNode whitelabel in whitelabels)
            {
                var copy = (JsonObject)employee.DeepClone();
                copy[Json.Name(copy, "id")] = 0;
                copy[Json.Name(copy, "wlOperatorId") ?? "wlOperatorId"] = whitelabel?.DeepClone();
                copies.Add(store.Add(employeesPath, copy).DeepClone());
            }
            return (200, copies);
        }

        /// <summary>POST …/api/WebsocketAuth/v1/Authenticate: a fresh token for the caller, as a JSON string.</summary>
        public (int Status, JsonNode Body) WebsocketToken(string authorization)
        {
            JwtSecurityToken token = Validate(authorization);
            if (token == null)
            {
                return (401, null);
            }
            var claims = token.Claims.Where(c => c.Type == "EmployeeUserName" || c.Type == "EmployeeID" || c.Type == "EmployeeCompanyID" || c.Type == "WLOperatorID");
            return (200, JsonValue.Create(Write(claims, DateTime.UtcNow.Add(TokenLifetime))));
        }

        private JsonObject Issue(Session session, JsonObject user)
        {
            string refreshToken = Convert.ToBase64String(Guid.NewGuid().ToByteArray()) + Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            lock (gate)
            {
                refreshTokens[refreshToken] = session;
            }

            var claims = new List<Claim> { new Claim("EmployeeUserName", session.UserName) };
            AddClaim(claims, "EmployeeID", Json.Text(user, "employeeId") ?? Json.Text(user, "id"));
            AddClaim(claims, "EmployeeCompanyID", Json.Text(user, "companyId"));
            AddClaim(claims, "WLOperatorID", Json.Text(user, "wlOperatorId") ?? session.WlOperatorId);
            claims.AddRange(Functions(user).Select(f => new Claim("RF", f)));

            DateTime expires = DateTime.UtcNow.Add(TokenLifetime);
            return new JsonObject
            {
                ["Success"] = true,
                ["Token"] = Write(claims, expires),
                ["ExpiresOn"] = expires,
                ["User"] = new JsonObject
                {
                    ["Name"] = Json.Text(user, "name") ?? session.UserName,
                    ["Login"] = session.UserName,
                    ["Email"] = Json.Text(user, "email"),
                },
                ["RefreshToken"] = refreshToken,
                ["LegacyFallbackAllowed"] = false,
            };
        }

        private string Write(IEnumerable<Claim> claims, DateTime expires)
        {
            var token = new JwtSecurityToken(
                issuer: "services-stand-in",
                claims: claims,
                notBefore: DateTime.UtcNow.AddSeconds(-5),
                expires: expires,
                signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256));
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        /// <summary>The bearer token when it was issued here and has not expired; else null.</summary>
        private JwtSecurityToken Validate(string authorization)
        {
            const string bearer = "Bearer ";
            if (authorization == null || !authorization.StartsWith(bearer, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            var parameters = new TokenValidationParameters
            {
                ValidIssuer = "services-stand-in",
                ValidateAudience = false,
                IssuerSigningKey = key,
                ClockSkew = TimeSpan.Zero,
            };
            try
            {
                new JwtSecurityTokenHandler().ValidateToken(authorization.Substring(bearer.Length).Trim(), parameters, out SecurityToken token);
                return token as JwtSecurityToken;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private JsonObject FindUser(string usersPath, string userName)
            => store.Where(usersPath, u => Json.Same(Json.Text(u, "userName"), userName) || Json.Same(Json.Text(u, "login"), userName)).FirstOrDefault();

        private static IEnumerable<string> Functions(JsonObject user)
            => (Json.Get(user, "functions") as JsonArray ?? new JsonArray()).Select(Json.Text).Where(f => f != null);

        private static void AddClaim(List<Claim> claims, string type, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                claims.Add(new Claim(type, value));
            }
        }

        private static (int, JsonNode) Refused() => (401, new JsonObject { ["Success"] = false });
    }
}
