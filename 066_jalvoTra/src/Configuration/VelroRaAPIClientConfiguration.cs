/*
 * Registers the VelroRa API clients for customers, users, licenses, webhooks, integrations, phone
 * connectors and call-control logs with Autofac. Every registration is per dependency, so each
 * consumer gets its own instance and none is shared or cached by the container.
 */
using Autofac;
using DependencyInjection;
using ApiClients.VelroRaAPI;
using ApiClients.VelroRaAPI.Interfaces;

namespace jalvoTra.Configuration
{
    public class VelroRaAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Invoked during container setup alongside the other configuration classes. Registrations
        /// only become resolvable after the builder is built.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            // This CustomerClient comes from the VelroRa namespace, not the CloudFactory one
            // with the same name.
            builder.RegisterType<CustomerClient>().As<ICustomerClient>().InstancePerDependency();
            // License-related clients follow the customer client, but their order has no effect
            // since each interface appears once.
            builder.RegisterType<CustomerLicenseClient>().As<ICustomerLicenseClient>().InstancePerDependency();
            builder.RegisterType<UserClient>().As<IUserClient>().InstancePerDependency();
            builder.RegisterType<UserLicenseClient>().As<IUserLicenseClient>().InstancePerDependency();
            builder.RegisterType<LicenseClient>().As<ILicenseClient>().InstancePerDependency();
            builder.RegisterType<WebhookCallClient>().As<IWebhookCallClient>().InstancePerDependency();
            builder.RegisterType<WhitelabelResellerClient>().As<IWhitelabelResellerClient>().InstancePerDependency();
            builder.RegisterType<IntegrationClient>().As<IIntegrationClient>().InstancePerDependency();
            builder.RegisterType<PhoneConnectorClient>().As<IPhoneConnectorClient>().InstancePerDependency();
            builder.RegisterType<CallControlLogClient>().As<ICallControlLogClient>().InstancePerDependency();
            // A client added to the VelroRa API needs its own line here, or resolving its
            // interface fails.
            builder.RegisterType<UserPhoneClient>().As<IUserPhoneClient>().InstancePerDependency();
        }
    }
}
