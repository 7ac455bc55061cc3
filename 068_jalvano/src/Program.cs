/*
 * Starts the desktop application. It builds an in-memory IConfiguration from fixed endpoint
 * addresses, a fresh session id, the caller's arguments, and values read from the running assembly
 * and machine. It then hands that configuration, together with service and action types, handler
 * objects and optional images, to jalvoTra.Program.Main, which does the rest of the work.
 */
using System;
using System.Collections.Generic;
using System.Deployment.Application;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;

using System.Windows.Forms;
using Microsoft.Extensions.Configuration;
using ConfigurationBuilder = Microsoft.Extensions.Configuration.ConfigurationBuilder;
using Telerik.WinControls;

namespace jalvano
{
    public class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread. The operator id and
        /// the identity and update addresses come from the caller, and the three images are
        /// optional and only passed through.
        /// </summary>
        [STAThread]
        static public void Main( int wloperatorID, String identityURL, String UpdateURL, Image icon = null, Image logo = null, Image background = null)
        {
            // Stored under the WosEndpointAddress key below.
            string result = "https://wos-prod01.vendor.example/WCFOrderServiceNew/WCFOrderService.svc";

            // A new GUID on every launch, so each run reports its own session id.
            var sessionUniqueID = Guid.NewGuid().ToString();

            // Also used for both the ipofficeGatewayUrl and the jalvanoGatewayUrl keys.
            var ipofficeURL = "https://office.api.vendor.example";

            string logURL = "https://log.vendor.example";
            string erpURL = "https://erp.vendor.example";
            string tfsURL = "https://tfssync.vendor.example";
            string statisticsURL = "https://statistics.vendor.example";
            string mobileURL = "https://mobiles.vendor.example/api/";
            string contractsURL = "https://contracts.vendor.example/api/";
            string orderURL = "https://orders.vendor.example";
            string apiProdURL = "https://api-prod01.vendor.example";
            string soundFilesUrl = "https://soundfiles.sipvendor.example/sf/v1/";

            #region NEW END POINTS

            // Each address in this region reaches the application only through its key in the
            // configuration list below.
            string EconomicAPI = "https://economic.vendor.example/api/";
            string resellerApi = "https://reseller.vendor.example/api/";
            string numberCentralUrl = "https://numbercentral.vendor.example/api/";
            string employeeApiUrl = "https://office.api.vendor.example/Employees/v1";
            string sipExtensionsApiUrl = "https://office.api.vendor.example/SIPExtension/v1/";
            string contactApiUrl = "https://office.api.vendor.example/Contact/v1/";
            string ipofficeGatewayUrl = ipofficeURL;
            string contractRatingUrl = "https://contractrating.vendor.example/";
            string companyServiceUrl = "https://office.api.vendor.example/Companies/v1/";
            string selnoNexUrl = "https://supplier.vendor.example";
            string googleUrl = "https://googleintegration.api.vendor.example/api/v1/";
            string invoicefileGeneratorUrl = "https://invoicefilegenerator.api.vendor.example/api/v1/";
            string blockedIpaddressessApiUrl = "https://blockednumbers.api.vendor.example/api/v1/";
            string ldapsyncApiUrl = "https://ldapsync.api.vendor.example/api/v1/";
            string CommunicatorUrl = "https://communicator-prod01.vendor.example";
            string CommunicatorWebSocketUrl = "wss://communicator-prod01.vendor.example/api/CommunicatorService/SocketCallback/v1/";
            string AsteriskWebSocketUrl = "wss://communicator-prod01.vendor.example/api/AsteriskService/SocketCallback/v2/";
            string setvariable = "https://setvariable.api.vendor.example/api/v1/";
            string WarehouseUrl = "https://warehouse.api.vendor.example/api/";
            string AjourReportUrl = "https://reports.api.vendor.example/api/";

            string TaldeFenUrl = "https://operatorbilling.api.vendor.example/api/";

            // SMS Gateway
            string SMSGATEWAY = "https://sms.vendor.example";

            
            #endregion

            // The environment name is fixed and is not read from the arguments or the machine.
            var environment = "production";

            #region configuration

            // Each pair maps one configuration key to one value; the key strings are what the rest
            // of the application looks up.
            KeyValuePair<string, string> wosEndpoint = new KeyValuePair<string, string>("WosEndpointAddress", result);
            KeyValuePair<string, string> sessionUniqueIDConfig = new KeyValuePair<string, string>("SessionUniqueID", sessionUniqueID);
            KeyValuePair<string, string> environmentConfig = new KeyValuePair<string, string>("Environment", environment);
            // Configuration values are strings, so the numeric operator id is converted here.
            KeyValuePair<string, string> loginConfig = new KeyValuePair<string, string>("WLoperatorID", wloperatorID.ToString());
            // Product name of the entry assembly, or the process name when that is missing.
            KeyValuePair<string, string> appName = new KeyValuePair<string, string>("Application", GetApplicationName());
            KeyValuePair<string, string> userAgent = new KeyValuePair<string, string>("UserAgent", GetUserAgent());
            KeyValuePair<string, string> defaultNamespace = new KeyValuePair<string, string>("DefaultNamespace", "ipoffice");
            KeyValuePair<string, string> identityCon = new KeyValuePair<string, string>("IdentityURL", identityURL);
            KeyValuePair<string, string> updateCon = new KeyValuePair<string, string>("UpdateURL", UpdateURL);
            KeyValuePair<string, string> logCon = new KeyValuePair<string, string>("LogURL", logURL);
            KeyValuePair<string, string> erpCon = new KeyValuePair<string, string>("ErpURL", erpURL);
            KeyValuePair<string, string> ipofficeCon = new KeyValuePair<string, string>("ClientSecret", "YOUR_CLIENT_SECRET");
            // Machine name of the running computer, read at startup.
            KeyValuePair<string, string> hostname = new KeyValuePair<string, string>("Hostname", Environment.MachineName);
            KeyValuePair<string, string> TFSConf = new KeyValuePair<string, string>("TFSUrl", tfsURL);
            KeyValuePair<string, string> statisticsConf = new KeyValuePair<string, string>("StatisticsURL", statisticsURL);
            KeyValuePair<string, string> mobileConf = new KeyValuePair<string, string>("MobileUrl", mobileURL);
            KeyValuePair<string, string> contractConf = new KeyValuePair<string, string>("ContractsUrl", contractsURL);
            // Depends on how the program runs; see GetRunningVersion.
            KeyValuePair<string, string> version = new KeyValuePair<string, string>("Version", GetRunningVersion().ToString());
            KeyValuePair<string, string> order = new KeyValuePair<string, string>("OrderUrl", orderURL);
            KeyValuePair<string, string> apiProd = new KeyValuePair<string, string>("ApiProdURL", apiProdURL);

            KeyValuePair<string, string> soundFilesConf = new KeyValuePair<string, string>("soundfilesUrl", soundFilesUrl);

            #region new end points are added as configurations to access them easily

            KeyValuePair<string, string> EconomicApi = new KeyValuePair<string, string>("EconomicAPI", EconomicAPI);
            KeyValuePair<string, string> ResellerApi = new KeyValuePair<string, string>("ResellerAPI", resellerApi);
            KeyValuePair<string, string> NumberCentralConf = new KeyValuePair<string, string>("NumberCentralUrl", numberCentralUrl);
            KeyValuePair<string, string> EmployeeApi = new KeyValuePair<string, string>("employeeApiUrl", employeeApiUrl);
            KeyValuePair<string, string> SIPExtensionsApi = new KeyValuePair<string, string>("sipExtensionsApiUrl", sipExtensionsApiUrl);
            KeyValuePair<string, string> ContactApi = new KeyValuePair<string, string>("contactApiUrl", contactApiUrl);
            KeyValuePair<string, string> IpofficeGatewayApi = new KeyValuePair<string, string>("ipofficeGatewayUrl", ipofficeGatewayUrl);
            // Two keys share one address, so consumers reading either key get the same gateway.
            KeyValuePair<string, string> JalvanoGatewayApi = new KeyValuePair<string, string>("jalvanoGatewayUrl", ipofficeGatewayUrl);
            KeyValuePair<string, string> ContractRating = new KeyValuePair<string, string>("contractRatingUrl", contractRatingUrl);
            KeyValuePair<string, string> CompanyUrl = new KeyValuePair<string, string>("companyServiceUrl", companyServiceUrl);
            KeyValuePair<string, string> SelnoNexURL = new KeyValuePair<string, string>("selnoNexUrl", selnoNexUrl);
            KeyValuePair<string, string> GoogleURL = new KeyValuePair<string, string>("googleUrl", googleUrl);
            KeyValuePair<string, string> InvoicefileGeneratorURL = new KeyValuePair<string, string>("invoicefileGeneratorUrl", invoicefileGeneratorUrl);
            KeyValuePair<string, string> BlockedIpaddressessApiURL = new KeyValuePair<string, string>("blockedIpaddressessApiUrl", blockedIpaddressessApiUrl);
            KeyValuePair<string, string> ldapSyncurl = new KeyValuePair<string, string>("ldapsyncApiUrl", ldapsyncApiUrl);
            KeyValuePair<string, string> communicatorURLConf = new KeyValuePair<string, string>("CommunicatorUrl", CommunicatorUrl);
            KeyValuePair<string, string> communicatorWebSocketURLConf = new KeyValuePair<string, string>("CommunicatorWebSocketUrl", CommunicatorWebSocketUrl);
            KeyValuePair<string, string> URLConf = new KeyValuePair<string, string>("AsteriskWebSocketUrl", AsteriskWebSocketUrl);
            KeyValuePair<string, string> setvariableurl = new KeyValuePair<string, string>("setvariable", setvariable);
            KeyValuePair<string, string> WarehouseURL = new KeyValuePair<string, string>("WarehouseUrl", WarehouseUrl);
            KeyValuePair<string, string> AjourURL = new KeyValuePair<string, string>("AjourReportUrl", AjourReportUrl);
            KeyValuePair<string, string> TaldeFenObj = new KeyValuePair<string, string>("TaldeFenUrl", TaldeFenUrl);

            KeyValuePair<string, string> defaultAudience = new KeyValuePair<string, string>("DefaultAudience", "ipoffice.gateway");
            
            KeyValuePair<string, string> SMSGatewayConf = new KeyValuePair<string, string>("SMSGateway", SMSGATEWAY);

            #endregion new end points configuration

            // Every pair built above appears in this list, and all keys differ even when case is
            // ignored; a new setting needs both a pair and an entry here, or it never reaches the
            // configuration.
            List<KeyValuePair<string, string>> myConfiguration = new List<KeyValuePair<string, string>>
            {
                wosEndpoint, sessionUniqueIDConfig, loginConfig, userAgent, defaultNamespace,
                logCon, erpCon, identityCon, ipofficeCon, appName, environmentConfig,hostname,
                TFSConf,statisticsConf,mobileConf,contractConf,version,order,apiProd,
                updateCon, soundFilesConf,EconomicApi, ResellerApi, NumberCentralConf, EmployeeApi,
                SIPExtensionsApi, ContactApi, IpofficeGatewayApi, JalvanoGatewayApi, ContractRating, CompanyUrl, SelnoNexURL,
                GoogleURL, InvoicefileGeneratorURL, BlockedIpaddressessApiURL, ldapSyncurl, communicatorURLConf, communicatorWebSocketURLConf, URLConf, setvariableurl,WarehouseURL,AjourURL,defaultAudience,
                TaldeFenObj,
                SMSGatewayConf
            };

            // Builds a configuration from the list alone, with no files or environment variables,
            // and IConfiguration lookups ignore key case.
            IConfiguration configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(myConfiguration)
                .Build();

            #endregion configuration

            // Main returns only when this call returns.
            jalvoTra.Program.Main(configuration,
                typeof(ServiceType),
                typeof(RemoteActions),
                new TableEditEventHandler(),
                new OpenFormHandler(), icon, background, logo);
        }

        /// <summary>
        /// Reads ProductName from the entry assembly's file version information and falls back to
        /// the current process name when ProductName is null.
        /// </summary>
        static String GetApplicationName()
        {
            Assembly _assembly = Assembly.GetEntryAssembly();

            FileVersionInfo _fileVersionInfo = FileVersionInfo.GetVersionInfo(_assembly.Location);

            if (_fileVersionInfo == null || _fileVersionInfo.ProductName == null)
            {
                return Process.GetCurrentProcess().ProcessName;
            }
            else
            {
                return _fileVersionInfo.ProductName;
            }
        }

        static String GetUserAgent()
        {
            string _userAgent = GetApplicationName();
            // Example: a product name "My App (x64)" becomes "My_App_x64".
            return _userAgent.Replace(" ", "_").Replace("(", "").Replace(")", "").Trim();
        }

        /// <summary>
        /// Picks the version reported in the Version setting, checking the debugger first, then
        /// network deployment, then the entry assembly.
        /// </summary>
        private static Version GetRunningVersion()
        {

            if (Debugger.IsAttached)
            {
                return new Version(0, 0, 0, 0);
            }
            else if (ApplicationDeployment.IsNetworkDeployed)
            {
                // Network-deployed runs report the deployment version rather than the assembly
                // version.
                return ApplicationDeployment.CurrentDeployment.CurrentVersion;
            }
            else
            {
                return System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            }

        }

    }
}
