/*
 * Wires the lead API clients into the Autofac builder, each interface bound to one concrete
 * client. Each is per dependency, so services that inject several of them never share instances.
 */
using Autofac;
using DependencyInjection;
using ApiClients.LeadAPI;
using ApiClients.LeadAPI.Interfaces;

namespace jalvoTra.Configuration
{
    public class LeadAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Called once during container setup. A client added to the lead API needs a line here, or
        /// resolving its interface fails when the container is built or used.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<FieldClient>().As<IFieldClient>().InstancePerDependency();
            builder.RegisterType<CampaignClient>().As<ICampaignClient>().InstancePerDependency();
            builder.RegisterType<LeadSyncLogClient>().As<ILeadSyncLogClient>().InstancePerDependency();
            builder.RegisterType<LeadClient>().As<ILeadClient>().InstancePerDependency();
            builder.RegisterType<LeadFieldClient>().As<ILeadFieldClient>().InstancePerDependency();
            builder.RegisterType<AppointmentClient>().As<IAppointmentClient>().InstancePerDependency();
            builder.RegisterType<AppointmentStatusClient>().As<IAppointmentStatusClient>().InstancePerDependency();
            builder.RegisterType<ConsultantClient>().As<IConsultantClient>().InstancePerDependency();
            builder.RegisterType<AppointmentSyncLogClient>().As<IAppointmentSyncLogClient>().InstancePerDependency();
            builder.RegisterType<WhitelabelTenantClient>().As<IWhitelabelTenantClient>().InstancePerDependency();
            // Like the other registrations, SyncClient is created anew for each dependency, so it
            // keeps no state across consumers.
            builder.RegisterType<SyncClient>().As<ISyncClient>().InstancePerDependency();
        }
    }
}
