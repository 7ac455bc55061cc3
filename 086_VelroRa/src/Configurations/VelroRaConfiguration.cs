/*
 * Adds the VelroRa module's types to an Autofac ContainerBuilder through the IIocConfiguration
 * hook. View models register as their own type and the dialog under IVelroRaDialog, and both are
 * shared within a lifetime scope. Services register under their interfaces and are created anew on
 * each resolve. Nothing is resolved here, so a missing dependency of a registered type shows up
 * only when that type is first resolved.
 */
using Autofac;
using DependencyInjection;
using VelroRa.Interfaces;
using VelroRa.Interfaces.Services;
using VelroRa.Services;
using VelroRa.ViewModels;

namespace VelroRa.Configurations
{
    /// <summary>
    /// Registers the VelroRa screens, their services and the dialog factory. The API clients come
    /// from the host's VelroRaAPIClientConfiguration; IConfiguration, IEventAggregator,
    /// IWindowManager, IDialogHandler, ITokenManager, IEmployeeClient and IMapper from the host and
    /// the other modules.
    /// </summary>
    public class VelroRaConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Must run on the builder before the container is built; registrations added after Build
        /// do not reach that container.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            // Because of AsSelf, the view models resolve only by their concrete type. Within one
            // lifetime scope, every screen gets the same instance and shares its state.
            builder.RegisterType<CustomerListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CustomerLicenseListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<UserListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<UserLicenseListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<PhoneConnectorListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<WebhookCallListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CallControlLogListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<WhitelabelResellerDetailViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<VelroRaDialog>().As<IVelroRaDialog>().InstancePerLifetimeScope();

            // Services are built fresh on every resolve, so each consumer gets its own instance
            // rather than sharing one.
            builder.RegisterType<CustomerService>().As<ICustomerService>().InstancePerDependency();
            builder.RegisterType<CustomerLicenseService>().As<ICustomerLicenseService>().InstancePerDependency();
            builder.RegisterType<LicenseService>().As<ILicenseService>().InstancePerDependency();
            builder.RegisterType<UserService>().As<IUserService>().InstancePerDependency();
            builder.RegisterType<UserLicenseService>().As<IUserLicenseService>().InstancePerDependency();
            builder.RegisterType<UserPhoneService>().As<IUserPhoneService>().InstancePerDependency();
            builder.RegisterType<PhoneConnectorService>().As<IPhoneConnectorService>().InstancePerDependency();
            builder.RegisterType<WebhookCallService>().As<IWebhookCallService>().InstancePerDependency();
            builder.RegisterType<CallControlLogService>().As<ICallControlLogService>().InstancePerDependency();
            builder.RegisterType<WhitelabelResellerService>().As<IWhitelabelResellerService>().InstancePerDependency();
        }
    }
}
