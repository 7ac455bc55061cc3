/*
 * Registers this module's view models, services, HTTP client wrapper and dialog with the Autofac
 * container, and sets the lifetime of each.
 */
using Autofac;
using DependencyInjection;
using EmployeeCompanyAccess.Clients;
using EmployeeCompanyAccess.Dialogs;
using EmployeeCompanyAccess.Interfaces.Clients;
using EmployeeCompanyAccess.Interfaces.Dialogs;
using EmployeeCompanyAccess.Interfaces.Services;
using EmployeeCompanyAccess.Services;
using EmployeeCompanyAccess.ViewModels;
using EmployeeCompanyAccess.ViewModels.Dialogs;

namespace EmployeeCompanyAccess.Configurations;

public class EmployeeCompanyAccessConfiguration: IIocConfiguration
{
    public void RegisterIoC(ContainerBuilder builder)
    {
        // The list view model is shared within a lifetime scope, while each resolve of the detail
        // view model creates a new instance.
        builder.RegisterType<EmployeeCompanyAccessListViewModel>().AsSelf().InstancePerLifetimeScope();        
        builder.RegisterType<EmployeeCompanyAccessDetailViewModel>().AsSelf().InstancePerDependency();        
        // The services and the client are single instances, so one CompanyClient and its
        // HttpClient serve every consumer of this container.
        builder.RegisterType<Services.CompanyService>().As<ICompanyService>().SingleInstance();
        builder.RegisterType<Services.EmployeeService>().As<IEmployeeService>().SingleInstance();
        builder.RegisterType<CompanyClient>().As<ICompanyClient>().SingleInstance();
        builder.RegisterType<EmployeeCompanyAccessDialog>().As<IEmployeeCompanyAccessDialog>().InstancePerLifetimeScope();

    }
}
