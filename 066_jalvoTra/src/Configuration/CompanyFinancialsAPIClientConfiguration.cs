/*
 * Maps ICompanyTransferClient to CompanyTransferClient in Autofac, with a new instance for every
 * resolve.
 */
using ApiClients.CompanyFinancialsAPI;
using Autofac;
using DependencyInjection;

namespace jalvoTra.Configuration
{
    public class CompanyFinancialsAPIClientConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<CompanyTransferClient>().As<ICompanyTransferClient>().InstancePerDependency();
        }
    }
}
