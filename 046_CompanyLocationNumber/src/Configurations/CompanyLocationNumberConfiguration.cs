/*
 * Registers the location-number screen's types with an Autofac container. The view model gets one
 * instance per lifetime scope, and the service and both clients are each shared as a single
 * instance for the whole container. The service and clients are resolved through their interfaces.
 */
using Autofac;
using CompanyLocationNumber.Clients;
using CompanyLocationNumber.Interfaces.Clients;
using CompanyLocationNumber.Interfaces.Services;
using CompanyLocationNumber.Services;
using CompanyLocationNumber.ViewModels;
using DependencyInjection;
using System.Diagnostics.CodeAnalysis;

namespace CompanyLocationNumber.Configurations;

[ExcludeFromCodeCoverage]
public class CompanyLocationNumberConfiguration : IIocConfiguration
{
    public void RegisterIoC(ContainerBuilder builder)
    {
        builder.RegisterType<CompanyLocationNumberViewModel>().AsSelf().InstancePerLifetimeScope();

        builder.RegisterType<CompanyLocationNumberService>().As<ICompanyLocationNumberService>().SingleInstance();
        builder.RegisterType<CompanyLocationNumberClient>().As<ICompanyLocationNumberClient>().SingleInstance();
        builder.RegisterType<DDIClient>().As<IDDIClient>().SingleInstance();
    }
}
