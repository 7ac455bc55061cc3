/*
 * Wires the contact person screen into Autofac. The view model gets one instance per lifetime
 * scope, while the service and both repositories are singletons shared for the container's life.
 */
using Autofac;
using CompanyWPF.Interfaces.Repositories;
using CompanyWPF.Interfaces.Services;
using CompanyWPF.Repositories;
using CompanyWPF.Services;
using CompanyWPF.ViewModels;
using DependencyInjection;

namespace CompanyWPF.Configuration
{
    /// <summary>
    /// Autofac registrations for the company contact person screen and the CVR lookup.
    /// </summary>
    public class CompanyConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // Each lifetime scope that resolves the screen gets its own view model instance.
            builder.RegisterType<CompanyContactPersonListViewModel>().AsSelf().InstancePerLifetimeScope();

            // Singletons are shared by every scope, so they must not hold state for one screen.
            builder.RegisterType<ContactPersonService>().As<IContactPersonService>().SingleInstance();
            builder.RegisterType<ContactPersonRepository>().As<IContactPersonRepository>().SingleInstance();
            builder.RegisterType<CompanyLookupRepository>().As<ICompanyLookupRepository>().SingleInstance();
        }
    }
}
