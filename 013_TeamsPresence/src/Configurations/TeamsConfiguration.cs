/*
 * Registers the Teams presence view models, services and repositories with Autofac. Each view
 * model is created once per lifetime scope, while every repository and service is a single
 * container-wide instance, so all scopes share one service-to-repository chain.
 */
using Autofac;
using DependencyInjection;
using TeamsPresence.Interfaces.Repositories;
using TeamsPresence.Interfaces.Services;
using TeamsPresence.Repositories;
using TeamsPresence.Services;
using TeamsPresence.ViewModels;

namespace TeamsPresence.Configurations;

/// <summary>
/// Autofac registrations for the Teams presence screens and the company setup's Teams setting.
/// IConfiguration, IEventAggregator, IDialogHandler, HttpClient and IMapper come from the shell.
/// </summary>
public class TeamsConfiguration : IIocConfiguration
{
    public void RegisterIoC(ContainerBuilder builder)
    {
        builder.RegisterType<TeamsEmployeeListViewModel>().AsSelf().InstancePerLifetimeScope();
        builder.RegisterType<TeamsPresenceLogListViewModel>().AsSelf().InstancePerLifetimeScope();

        // A SingleInstance repository keeps the HttpClient and configuration it was built with for
        // the whole life of the container.
        builder.RegisterType<EmployeeRepository>().As<IEmployeeRepository>().SingleInstance();
        builder.RegisterType<EmployeeService>().As<IEmployeeService>().SingleInstance();

        builder.RegisterType<PresenceLogRepository>().As<IPresenceLogRepository>().SingleInstance();
        builder.RegisterType<PresenceLogService>().As<IPresenceLogService>().SingleInstance();

        // If another module registers these interfaces later, Autofac resolves the last
        // registration by default.
        builder.RegisterType<TeamsCompanyConfigurationRepository>().As<ITeamsCompanyConfigurationRepository>().SingleInstance();
        builder.RegisterType<TeamsCompanyConfigurationService>().As<ITeamsCompanyConfigurationService>().SingleInstance();
    }
}
