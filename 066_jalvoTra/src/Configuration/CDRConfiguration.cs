using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    /// <summary>
    /// The call detail records' module. Its clients (CDRClient, CDRMobileClient) are registered
    /// by StatisticsConfiguration; the CDR list's view model (CDR.ViewModels) is not part of this
    /// build, so the module has nothing of its own to register yet.
    /// </summary>
    public class CDRConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
        }
    }
}
