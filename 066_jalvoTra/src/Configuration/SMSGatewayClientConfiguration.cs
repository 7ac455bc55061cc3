/*
 * Registers the company and whitelabel quota clients under their interfaces.
 */
using ApiClients.SMSGatewayAPI;
using ApiClients.SMSGatewayAPI.Interfaces;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class SMSGatewayClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(Autofac.ContainerBuilder builder)
        {
            // A new client is created on every resolve.
            builder.RegisterType<CompanyQuotaClient>().As<ICompanyQuotaClient>().InstancePerDependency();
            builder.RegisterType<WhitelabelQuotaClient>().As<IWhitelabelQuotaClient>().InstancePerDependency();
        }
    }
}
