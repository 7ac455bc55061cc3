using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Autofac;
using Autofac.Core;
using Enterprise.Tests.ServicesStandIn;
using jalvoTra;
using jalvoTra.Authentication;
using OrderService;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The shell's start as jalvoTra.Program.Main makes it (Program.Start: the order service's
    /// client and the container, once a process as in the program), with the program's settings
    /// pointed at the stand-ins for the REST services and the order service.
    /// </summary>
    public sealed class ShellFixture : IDisposable
    {
        public StandIn StandIn { get; }

        public OrderServiceHost OrderService { get; } = new OrderServiceHost();

        /// <summary>The REST stand-in's port, where the test host's configuration (App.config) points the statistics service.</summary>
        public const int StatisticsPort = 5090;

        public ShellFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            OrderService.Start(port);
            // The emergency number, read by the screens once a process (ExtensionNumberHelper.ReservedExtensions).
            OrderService.OrderService.Store.AddRow("ReservedExtensions", new Dictionary<string, object> { ["ID"] = 0, ["Extension"] = 112 });
            // The field rule the start loads after the sign-in (TableEditorTests): a gadget's name has at most 20 characters.
            OrderService.OrderService.Store.AddRow("FieldValidationRules", new Dictionary<string, object> { ["TableName"] = "Gadgets", ["ColumnName"] = "Name", ["FunctionName"] = "shortName", ["ErrorMessage"] = "At most 20 characters", ["IsConfirm"] = false });
            OrderService.OrderService.Store.AddRow("FieldValidationJScriptFunctions", new Dictionary<string, object> { ["FunctionName"] = "shortName", ["Script"] = "function shortName(value, row) { return value == null || value.length <= 20; }" });
            StandIn = new StandIn(new Dictionary<string, string>
            {
                ["Application"] = "jalvoTra.Tests",
                ["WosEndpointAddress"] = OrderService.Address,
            }, StatisticsPort);
            StandIn.Seed("/identity/api/Auth/Users",
                new { userName = "anna", password = "secret", employeeId = 3 });
            // A form made on a test's thread would leave WinForms' synchronization context there,
            // which runs no continuation without a message loop: later async tests would wait forever.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            jalvoTra.Program.Start(StandIn.Configuration, null, null, null, null);
        }

        /// <summary>The main window (made once; the user signs in when it is made), on the caller's synchronization context.</summary>
        public RadMain MainWindow()
        {
            var context = System.Threading.SynchronizationContext.Current;
            try { return IOC.diContainer.Resolve<RadMain>(); }
            finally { System.Threading.SynchronizationContext.SetSynchronizationContext(context); }
        }

        public void Dispose()
        {
            StandIn.Dispose();
            OrderService.Stop();
        }
    }

    [CollectionDefinition("Shell")]
    public class ShellCollection : ICollectionFixture<ShellFixture> { }

    [Collection("Shell")]
    public class ShellStartTests
    {
        private readonly ShellFixture shell;

        public ShellStartTests(ShellFixture shell) => this.shell = shell;

        /// <summary>
        /// Every service the modules register resolves, but where the Windows time zones are absent
        /// (Mono): there a service that needs one is not built. The mobile event dialog's data is
        /// handed in by its caller.
        /// </summary>
        [Fact]
        public void Every_service_the_modules_register_resolves_from_the_container()
        {
            var unresolved = new List<string>();
            // Resolved in a scope of their own: what they make subscribes to the scope's event aggregator, not to the one the other tests' screens publish on.
            using (var scope = IOC.diContainer.BeginLifetimeScope())
                foreach (var service in IOC.diContainer.ComponentRegistry.Registrations
                             .SelectMany(r => r.Services).OfType<TypedService>()
                             .Where(s => !typeof(System.Windows.Forms.Form).IsAssignableFrom(s.ServiceType))
                             .Where(s => s.ServiceType.Namespace == null || !s.ServiceType.Namespace.StartsWith("Microsoft.")))
                {
                    try { scope.Resolve(service.ServiceType); }
                    catch (Exception e) { unresolved.Add(service.ServiceType.FullName + ": " + e.GetBaseException().Message); }
                }
            Assert.Empty(unresolved.Where(u => !AbsentUnderMono.IsMatch(u)));
        }

        private static readonly System.Text.RegularExpressions.Regex AbsentUnderMono = new System.Text.RegularExpressions.Regex(
            @"Romance Standard Time|parameter 'Mobiles.Presentation.MobileSupportData supportData'");

        [Fact]
        public void The_main_window_signs_in_with_the_remembered_user_and_a_wrong_password_is_refused()
        {
            IOC.diContainer.Resolve<global::Authentication.ICredentialStore>().Clear();
            Helper.Username = "anna";
            Helper.Password = "secret";

            var main = shell.MainWindow();

            Assert.False(main.CancelAtLogin);
            Assert.Equal("anna", Helper.loginResult.UserLogin.Login);
            Assert.False(IOC.diContainer.Resolve<LoginValidator>().Login("anna", "wrong", "da", Helper.WLOperatorID, 0));
        }
    }
}
