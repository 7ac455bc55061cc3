/*
 * Registers the employee module's view models, dialog service, API clients, repositories and
 * services with an Autofac container builder. View models and the dialog implementation are
 * registered per lifetime scope, so each scope resolves one shared instance of each. The client,
 * repository and service pairs are single instances shared by the whole container. RegisterIoC
 * only adds registrations, so it must run before the builder is built for any of these types to be
 * resolvable.
 */
using Autofac;
using DependencyInjection;
using Employees.Dialogs;
using Employees.Repositories;
using Employees.Repositories.Interfaces;
using Employees.Services;
using Employees.Services.Interfaces;
using Employees.ViewModels;
using Employees.ViewModels.Dialogs;
using Microsoft.Extensions.Configuration;

namespace Employees.Configurations
{
    public class EmployeeConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Each RegisterType call adds one component. AsSelf lets a view model be resolved by its
        /// own type, and As&lt;T&gt; exposes the component only through the named interface, not
        /// through its concrete type.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            // Per-lifetime-scope view models are shared by everything resolved in the same scope,
            // so injecting one into two consumers in one scope gives both the same object.
            builder.RegisterType<EmployeeListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<EmployeeDetailsViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<PlanClosingViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ResetPasswordViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CopyToWhiteLabelViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<EmployeeWizardViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<RoleAssigmentWizardViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<EmployeeDetailsPanelViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CompanyLocationStyle>().AsSelf().InstancePerLifetimeScope();

            // Dialog is exposed only as IEmployeeDialogs. Because it is per scope, each new scope
            // builds a new Dialog, and each one subscribes itself to the event aggregator in its
            // constructor.
            builder.RegisterType<Dialog>().As<IEmployeeDialogs>().InstancePerLifetimeScope();

            // Single instances are created on first resolution and reused for the container's
            // lifetime. Their dependencies are resolved once, at that first creation.
            builder.RegisterType<EmployeeClient>().As<IEmployeeClient>().SingleInstance();
            // The Services. prefix picks the EmployeeService type under Employees.Services.
            // Without it the name could resolve to another EmployeeService symbol, such as the
            // EmployeeService.Contracts namespace used elsewhere.
            builder.RegisterType<Services.EmployeeService>().As<IEmployeeService>().SingleInstance();

            builder.RegisterType<ErpClient>().As<IerpClient>().SingleInstance();
            builder.RegisterType<ErpClientService>().As<IErpService>().SingleInstance();

            builder.RegisterType<EmployeeTaskFollowersClient>().As<IEmployeeTaskFollowersClient>().SingleInstance();
            builder.RegisterType<EmployeeTaskFollowersService>().As<IEmployeeTaskFollowersService>().SingleInstance();

            builder.RegisterType<Services.IdentityService>().As<IIdentityService>().SingleInstance();

            builder.RegisterType<TaskGroupFollowersClient>().As<ITaskGroupFollowersClient>().SingleInstance();
            builder.RegisterType<TaskGroupFollowersService>().As<ITaskGroupFollowersService>().SingleInstance();

            builder.RegisterType<CompanyFollowersClient>().As<ICompanyFollowersClient>().SingleInstance();
            builder.RegisterType<CompanyFollowersService>().As<ICompanyFollowersService>().SingleInstance();

            builder.RegisterType<EmployeeLocationsClient>().As<IEmployeeLocationsClient>().SingleInstance();
            builder.RegisterType<EmployeeLocationsService>().As<IEmployeeLocationsService>().SingleInstance();

            builder.RegisterType<MobileRepositories>().As<IMobileRepositories>().SingleInstance();
            builder.RegisterType<MobilService>().As<IMobileService>().SingleInstance();

            builder.RegisterType<SipExtensionClient>().As<ISipExtensionClient>().SingleInstance();
            builder.RegisterType<SipExtensionServices>().As<ISipExtensionServices>().SingleInstance();

            builder.RegisterType<ContactRepositories>().As<IContactRepositories>().SingleInstance();
            builder.RegisterType<ContactServices>().As<IContactService>().SingleInstance();

            builder.RegisterType<CompanyRepositories>().As<ICompanyRepositories>().SingleInstance();
            builder.RegisterType<CompanyServiceService>().As<ICompanyService>().SingleInstance();

            builder.RegisterType<TaskClient>().As<ITaskClient>().SingleInstance();
            builder.RegisterType<Services.TaskService>().As<ITaskService>().SingleInstance();

        }
    }
}
