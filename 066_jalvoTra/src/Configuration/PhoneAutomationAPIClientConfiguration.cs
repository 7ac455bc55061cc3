/*
 * Registers the phone automation, action log and automation history clients with Autofac, each
 * created anew per dependency.
 */
using ApiClients.PhoneAutomationAPI;
using ApiClients.PhoneAutomationAPI.Interfaces;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class PhoneAutomationAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Registrations take effect only when the builder is built into a container.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<PhoneAutomationClient>().As<IPhoneAutomationClient>().InstancePerDependency();
            builder.RegisterType<ActionLogClient>().As<IActionLogClient>().InstancePerDependency();
            builder.RegisterType<PhoneAutomationHistoryClient>().As<IPhoneAutomationHistoryClient>().InstancePerDependency();
        }
    }
}
