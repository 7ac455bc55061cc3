/*
 * Binds the offer API client interfaces to their implementations in Autofac. These cover offers,
 * templates, placeholders, contracts, signers and whitelabel invitations. Every binding is per
 * dependency, so a component receiving several clients gets separate objects, and none is reused
 * between resolves.
 */
using Autofac;
using DependencyInjection;
using ApiClients.OfferAPI;
using ApiClients.OfferAPI.Interfaces;

namespace jalvoTra.Configuration
{
    public class OfferAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Runs against the shared ContainerBuilder before it is built. Each interface appears once
        /// here, so there is no ambiguity about which implementation Autofac returns.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            // Offer, type and status clients come first, but order has no effect because no
            // interface is registered twice.
            builder.RegisterType<OfferClient>().As<IOfferClient>().InstancePerDependency();
            builder.RegisterType<OfferTypeClient>().As<IOfferTypeClient>().InstancePerDependency();
            builder.RegisterType<OfferStatusClient>().As<IOfferStatusClient>().InstancePerDependency();
            builder.RegisterType<TemplateClient>().As<ITemplateClient>().InstancePerDependency();
            builder.RegisterType<TemplateProductGroupClient>().As<ITemplateProductGroupClient>().InstancePerDependency();
            builder.RegisterType<PlaceholderClient>().As<IPlaceholderClient>().InstancePerDependency();
            builder.RegisterType<CustomPlaceholderClient>().As<ICustomPlaceholderClient>().InstancePerDependency();
            builder.RegisterType<OfferContractClient>().As<IOfferContractClient>().InstancePerDependency();
            builder.RegisterType<ContractConfigurationClient>().As<IContractConfigurationClient>().InstancePerDependency();
            builder.RegisterType<ContractRecipientClient>().As<IContractRecipientClient>().InstancePerDependency();
            builder.RegisterType<ContractSyncClient>().As<IContractSyncClient>().InstancePerDependency();
            builder.RegisterType<OfferTypeConfigClient>().As<IOfferTypeConfigClient>().InstancePerDependency();
            builder.RegisterType<WhitelabelInvitationClient>().As<IWhitelabelInvitationClient>().InstancePerDependency();
            builder.RegisterType<TemplateTypeClient>().As<ITemplateTypeClient>().InstancePerDependency();
            builder.RegisterType<EmployeeSignerClient>().As<IEmployeeSignerClient>().InstancePerDependency();
            // A new offer API client must be added to this list, or any constructor requiring its
            // interface cannot be resolved.
            builder.RegisterType<SignerTextClient>().As<ISignerTextClient>().InstancePerDependency();
        }
    }
}
