// Stands in for the framework's System.Deployment (ClickOnce) under Mono (which ships none): a
// program started from its folder is not a network-deployed one.
using System.Reflection;

[assembly: AssemblyTitle("System.Deployment")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]

namespace System.Deployment.Application
{
    /// <summary>The ClickOnce deployment of the running program; there is none here.</summary>
    public class ApplicationDeployment
    {
        private ApplicationDeployment()
        {
        }

        public static bool IsNetworkDeployed => false;

        public static ApplicationDeployment CurrentDeployment =>
            throw new InvalidOperationException("The program is not network-deployed.");

        public Version CurrentVersion => new Version(0, 0, 0, 0);
    }
}
