/*
 * Performs a two-stage login. First the token manager signs in or refreshes, then the resulting
 * access token is sent to the web-order service through RadMain's client. The async token calls
 * are run through AsyncHelper.RunSync, so Login and RefreshLogin block their caller. A successful
 * web-order login stores its result and a system display name in static Helper fields, which the
 * rest of the application reads.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Authentication;
using CredentialManager;
using Microsoft.Extensions.Configuration;
using jalvoTra;
using System.Linq;
using System.Diagnostics;

namespace jalvoTra.Authentication
{
    public class LoginValidator
    {
        private readonly ITokenManager tokenManager;
        private readonly IConfiguration configuration;

        public LoginValidator(ITokenManager tokenManager, IConfiguration configuration, IManageCredentials manageCredentials)
        {
            this.tokenManager = tokenManager;
            this.configuration = configuration;
        }

        /// <summary>
        /// Returns false when the token login fails or leaves an empty access token. A negative
        /// access level from the web-order service surfaces as an UnauthorizedAccessException
        /// instead of false.
        /// </summary>
        public bool Login(string user, string pass, string language, int wloperatorid, int companyID)
        {
            var identityTokenUserbookLoginResult = AsyncHelper.RunSync(async () => await this.LoginIdentity(user, pass));
            if (!identityTokenUserbookLoginResult)
            {
                return false;
            }

            var accessToken = tokenManager.GetAccessToken();
            if (string.IsNullOrEmpty(accessToken))
            {
                return false;
            }

            var webOrderLoginResult = this.LoginWebOrderService(accessToken, language, wloperatorid, companyID);
            if (!webOrderLoginResult)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same steps as Login, but refreshes the existing token and logs the time each
        /// step takes. The stopwatch is restarted before each step, so every logged figure covers
        /// that step alone.
        /// </summary>
        public bool RefreshLogin(string language, int wloperatorid, int companyID)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            var identityTokenRefreshResult = AsyncHelper.RunSync(async () => await this.RefreshIdentity());
            // This is logged before the refresh result is checked, so the timing appears even when
            // the refresh fails.
            Logger.Log.Information(@"{SystemName} - Processing RefreshIdentity took {ElapsedMilliseconds} ms for User {Username} from machine {MachineName} - {ipofficeload} - {SessionUniqueID} - Free memory: {AvailableMemory} ", Helper.SystemName, stopwatch.ElapsedMilliseconds, Helper.Username, Environment.MachineName, "ipofficeload", Helper.SessionUniqueID, Helper.GetAvailableMemory());
            if (!identityTokenRefreshResult)
            {
                stopwatch.Stop();
                return false;
            }

            stopwatch.Restart();
            var accessToken = tokenManager.GetAccessToken();
            Logger.Log.Information(@"{SystemName} - Processing tokenManager.GetAccessToken took {ElapsedMilliseconds} ms for User {Username} from machine {MachineName} - {ipofficeload} - {SessionUniqueID} - Free memory: {AvailableMemory} ", Helper.SystemName, stopwatch.ElapsedMilliseconds, Helper.Username, Environment.MachineName, "ipofficeload", Helper.SessionUniqueID, Helper.GetAvailableMemory());
            if (string.IsNullOrEmpty(accessToken))
            {
                stopwatch.Stop();
                return false;
            }

            stopwatch.Restart();
            var webOrderLoginResult = this.LoginWebOrderService(accessToken, language, wloperatorid, companyID);
            Logger.Log.Information(@"{SystemName} - Processing LoginWebOrderService took {ElapsedMilliseconds} ms for User {Username} from machine {MachineName} - {ipofficeload} - {SessionUniqueID} - Free memory: {AvailableMemory} ", Helper.SystemName, stopwatch.ElapsedMilliseconds, Helper.Username, Environment.MachineName, "ipofficeload", Helper.SessionUniqueID, Helper.GetAvailableMemory());
            stopwatch.Stop();
            return webOrderLoginResult;
        }

        private async Task<bool> LoginIdentity(string user, string pass)
        {
            var loginResult = await this.tokenManager.Login(user, pass);
            if (!loginResult)
            {
                return false;
            }

            return true;
        }

        private async Task<bool> RefreshIdentity()
        {
            // These are passed to RefreshLogin as read; a missing key passes null.
            var userAgent = configuration["UserAgent"];
            var version = configuration["Version"];
            var loginResult = await this.tokenManager.RefreshLogin(userAgent, version);
            if (!loginResult)
            {
                return false;
            }

            return true;
        }

        private bool LoginWebOrderService(string token, string language, int wloperatorid, int companyid)
        {
            var ipaddress = this.GetIpaddress();
            var agentVersionStr = string.Format("wl:{0} {1}", wloperatorid, RadMain.GetRunningVersionStr());
            var validateStr = string.Format("{0}|{1}|{2}|{3}", Environment.MachineName, ipaddress, agentVersionStr, companyid);

            var dataLogin = RadMain.Instance.cli.TokenLoginZipped(token, language, wloperatorid.ToString(), validateStr);
            // The service returns a compressed payload, which is unpacked here into MyLoginResult
            // before the access level can be read.
            var loginResult = WebOrderModel.MyLoginResult.Decompress(dataLogin);

            if (loginResult.AccessLevel < 0)
            {
                throw new UnauthorizedAccessException("Username or password wrong - please try again!");
            }

            var appName = configuration.GetValue(ConfigurationValues.Application);
            SetSystemName(loginResult, appName);

            // This is set only after SetSystemName succeeds, so an exception there leaves the
            // previous login result in place.
            Helper.loginResult = loginResult;
            return true;
        }

        /// <summary>
        /// Takes the Name column of the first system data row, which must exist, and appendName
        /// must be non-null. Markers are then appended in a fixed order: an app name containing
        /// both "(Test)" and "(BETA)" with a debugger attached yields "Name (Test) (BETA)
        /// (DEBUGGING)".
        /// </summary>
        private static void SetSystemName(WebOrderModel.MyLoginResult loginResult, string appName)
        {
            Helper.SystemName = loginResult.System.ipnordicSystemData.Rows[0]["Name"].ToString();

            if (appName.Contains("(Test)"))
            {
                Helper.SystemName = Helper.SystemName + " (Test)";
            }

            if (appName.Contains("(BETA)"))
            {
                Helper.SystemName = Helper.SystemName + " (BETA)";
            }

            if (Debugger.IsAttached)
            {
                Helper.SystemName = Helper.SystemName + " (DEBUGGING)";
            }
        }

        /// <summary>
        /// Returns this host's first IPv4 address. With none, FirstOrDefault gives null and
        /// ToString throws; the catch then returns an empty string, as it does for any DNS failure.
        /// </summary>
        string GetIpaddress()
        {
            var r = string.Empty;
            try
            {
                IPHostEntry host;
                var localIp = string.Empty;
                host = Dns.GetHostEntry(Dns.GetHostName());
                var ipAddress = host.AddressList.Where(x => x.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();
                localIp = ipAddress.ToString();
                r = localIp;
            }
            catch
            {
                r = string.Empty;
            }

            return r;

        }
    }
}
