/*
 * Gives each component its Autofac lifetime. The three view models and ResellerDialog are shared
 * within one lifetime scope. ResellerMobileService and CallLogService are built anew for every
 * resolve, so no two consumers share a service instance.
 */
namespace ResellerPBXStatus.Configurations
{
    #region using

    using Autofac;

    using DependencyInjection;

    using ResellerPBXStatus.Interfaces;
    using ResellerPBXStatus.Interfaces.Services;
    using ResellerPBXStatus.Services;
    using ResellerPBXStatus.ViewModels;
    using ResellerPBXStatus.ViewModels.Dialogs;

    #endregion

    /// <summary>
    /// Registers the reseller status screens, their dialog and services. The API clients
    /// (IResellerMobileClient, ILorvaNoCallLogClient, IEmployeeClient) are registered by the host.
    /// </summary>
    public class ResellerStatusConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<ResellerMobileListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ResellerCallLogListViewModel>().AsSelf().InstancePerLifetimeScope();
            // Shared per scope, so every component in the same scope that asks for the detail view
            // model receives the same instance.
            builder.RegisterType<ResellerMobileDetailViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<ResellerMobileService>().As<IResellerMobileService>().InstancePerDependency();
            builder.RegisterType<CallLogService>().As<ICallLogService>().InstancePerDependency();

            builder.RegisterType<ResellerDialog>().As<IResellerDialog>().InstancePerLifetimeScope();
        }
    }
}
