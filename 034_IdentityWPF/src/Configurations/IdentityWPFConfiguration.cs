/*
 * Wires the identity module into Autofac. Only the view models are scoped: each is created once
 * per lifetime scope and shared by everything resolved from that scope. The dialog, every service,
 * every repository and the company client are created anew for each resolve, so no instance of
 * these is shared between two consumers.
 */
using ApiClients.CompanyAPI;
using Autofac;
using DependencyInjection;
using IdentityWPF.Repositories;
using IdentityWPF.Repositories.Interfaces;
using IdentityWPF.Services;
using IdentityWPF.Services.Interfaces;
using IdentityWPF.ViewModels;

namespace IdentityWPF.Configurations
{
    /// <summary>
    /// Registers the identity screens (client secrets, their functions and service allowances,
    /// password reset schedules, employees not yet migrated) with their services, repositories and
    /// dialogs. IConfiguration, IEventAggregator, IWindowManager, HttpClient and IMapper come from
    /// the shell; no other module registers IERPCompanyClient, which the reset screen needs.
    /// </summary>
    public class IdentityWPFConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // Resolving one of these screens twice in the same scope returns the same view model
            // with whatever state it holds; a new scope gives a fresh one.
            builder.RegisterType<IdentityClientSecretListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<IdentityClientSecretsViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<IdentityClientSecretFunctionListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<IdentityResetViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<IdentityEmployeeNotMigratedViewModel>().AsSelf().InstancePerLifetimeScope();

            // Per dependency: each consumer that asks for IIdentityDialog gets its own instance.
            builder.RegisterType<IdentityDialog>().As<IIdentityDialog>().InstancePerDependency();

            builder.RegisterType<ClientServiceAllowanceService>().As<IClientServiceAllowanceService>().InstancePerDependency();
            builder.RegisterType<ClientSecretService>().As<IClientSecretService>().InstancePerDependency();
            builder.RegisterType<ClientSecretFunctionService>().As<IClientSecretFunctionService>().InstancePerDependency();
            builder.RegisterType<FunctionService>().As<IFunctionService>().InstancePerDependency();
            builder.RegisterType<IdentityEmployeeService>().As<IIdentityEmployeeService>().InstancePerDependency();
            builder.RegisterType<IdentityResetService>().As<IIdentityResetService>().InstancePerDependency();

            // Repositories have the same per-resolve lifetime as the services, so neither layer
            // keeps instances between resolves.
            builder.RegisterType<ClientSecretAllowanceRepository>().As<IClientSecretAllowanceRepository>().InstancePerDependency();
            builder.RegisterType<ClientSecretRepository>().As<IClientSecretRepository>().InstancePerDependency();
            builder.RegisterType<ClientSecretFunctionRepository>().As<IClientSecretFunctionRepository>().InstancePerDependency();
            builder.RegisterType<FunctionRepository>().As<IFunctionRepository>().InstancePerDependency();
            builder.RegisterType<IdentityEmployeeRepository>().As<IIdentityEmployeeRepository>().InstancePerDependency();
            builder.RegisterType<IdentityResetRepository>().As<IIdentityResetRepository>().InstancePerDependency();

            // Registered as the concrete ERPCompanyClient behind IERPCompanyClient, with a new
            // client per resolve.
            builder.RegisterType<ERPCompanyClient>().As<IERPCompanyClient>().InstancePerDependency();
        }
    }
}
