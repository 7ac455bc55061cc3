using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autofac;
using CommunicatorAPIService;
using Microsoft.Extensions.Configuration;
using jalvoTra.Interfaces;

namespace jalvoTra
{
    /// <summary>
    /// The program's start, called by the host program (jalvano.Program.Main) with the settings it
    /// built in memory, the types and handlers that only the host holds, and its images.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs once RadMain has set its logo, before the sign-in.
        /// </summary>
        public static Action OnRadMainCreated;

        /// <summary>
        /// The settings file beside the program; its values are read over the host's values with
        /// the same keys, so it can point every endpoint at another host.
        /// </summary>
        public const string SettingsFileName = "appsettings.json";

        /// <summary>
        /// Sets up the container, hands the types and handlers on to where the code reads them,
        /// signs in (RadMain's constructor does so through LoginHandler.StartLogin) and runs
        /// RadMain until it closes. A cancelled or failed sign-in ends the program.
        /// </summary>
        [STAThread]
        public static void Main(IConfiguration configuration, Type serviceType, Type remoteActionType,
            ITableEditEventHandler tableEditEventHandler, IOpenFormHandler openFormHandler,
            Image icon = null, Image background = null, Image logo = null)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Start(WithSettingsFile(configuration), serviceType, remoteActionType, tableEditEventHandler, openFormHandler, icon);

            var main = IOC.diContainer.Resolve<RadMain>();
            if (main.CancelAtLogin || main.IsDisposed)
                return;
            Application.Run(main);
        }

        /// <summary>
        /// Everything before the main window: the settings, types and handlers handed on, the
        /// order service's client on its endpoint, and the container.
        /// </summary>
        public static void Start(IConfiguration configuration, Type serviceType, Type remoteActionType,
            ITableEditEventHandler tableEditEventHandler, IOpenFormHandler openFormHandler, Image icon = null)
        {
            Helper.WLOperatorID = int.Parse(configuration[nameof(ConfigurationValues.WLoperatorID)]);
            Helper.SessionUniqueID = configuration["SessionUniqueID"];
            var defaultNamespace = configuration.GetValue(ConfigurationValues.DefaultNamespace);
            if (!string.IsNullOrEmpty(defaultNamespace))
                FormLoader.DefaultNameSpace = defaultNamespace;
            CommunicatorRepository.ServiceUrl = configuration["CommunicatorUrl"];
            Helper.ZalmenixData = new WCFOrderServiceApi.WCFOrderService(configuration["WosEndpointAddress"]);

            RadMain.ServiceType = serviceType;
            RadMain.RemoteActionType = remoteActionType;
            RadMain.OpenFormHandler = openFormHandler;
            RadTableEdit.TableEditEvents = tableEditEventHandler;
            if (icon != null)
                RadMain.Image = icon;

            IOC.ConfigureContainer(configuration);
        }

        /// <summary>
        /// The given settings with the settings file beside the assembly read over them; the given
        /// settings alone when there is no such file.
        /// </summary>
        public static IConfiguration WithSettingsFile(IConfiguration configuration)
        {
            var directory = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            var path = Path.Combine(directory, SettingsFileName);
            if (!File.Exists(path))
                return configuration;
            return new ConfigurationBuilder()
                .AddConfiguration(configuration)
                .AddJsonFile(path, optional: true, reloadOnChange: false)
                .Build();
        }
    }
}
