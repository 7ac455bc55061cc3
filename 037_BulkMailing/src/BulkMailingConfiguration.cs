using ApiClients.CompanyAPI;
using ApiClients.ErpDocumentAPI;
using ApiClients.MailingListAPI;
using Autofac;
using BulkMailing.ViewModels;
using DependencyInjection;

namespace BulkMailing
{
    /// <summary>
    /// Registers the bulk mailing screens, the campaign manager and the campaign and ERP clients
    /// they need that the host does not register (ITaskClient, IUser, IConfiguration and
    /// IEventAggregator come from the host). Every screen is built anew per resolve: the root
    /// screen takes two separate campaign screens.
    /// </summary>
    public class BulkMailingConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<CampaignManager>().As<ICampaignManager>().InstancePerDependency();
            builder.RegisterType<ApiClients.CampaignAPI.CampaignClient>().As<ApiClients.CampaignAPI.ICampaignClient>().InstancePerDependency();
            builder.RegisterType<MailingListClient>().As<IMailingListClient>().InstancePerDependency();
            builder.RegisterType<ERPCompanyClient>().As<IERPCompanyClient>().InstancePerDependency();
            builder.RegisterType<ErpDocumentClient>().As<IErpDocumentClient>().InstancePerDependency();

            builder.RegisterType<BulkMailRootViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<BulkMailingViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<BulkMailingRecipientListsViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<BulkMailContentViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<ReceiversViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<VariablesViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<StandardTextViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<SendTestQmailViewModel>().AsSelf().InstancePerDependency();
        }
    }
}
