using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using Autofac.Extensions.DependencyInjection;
using Authentication;
using CredentialManager;
using DependencyInjection;
using Enterprise.Tests.ServicesStandIn;
using jalvoTra.Authentication;
using jalvoTra.Authentication.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// 066's own modules of the container (its API client configurations, which IOC.GetModules
    /// lists) register services that resolve beside the sign-in registrations IOC makes.
    /// </summary>
    public class ClientModulesTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn(new Dictionary<string, string> { ["Application"] = "jalvoTra.Tests" });

        public void Dispose() => standIn.Dispose();

        [Fact]
        public void Every_service_of_the_client_modules_resolves()
        {
            var builder = new ContainerBuilder();
            builder.Register(c => standIn.Configuration).As<IConfiguration>();
            builder.RegisterType<RegistryHandler>().As<IRegistryHandler>();
            builder.RegisterType<TokenRegistryStore>().As<ICredentialStore>();
            builder.RegisterType<ManageCredentials>().As<IManageCredentials>().SingleInstance();
            var services = new ServiceCollection();
            services.AddSingleton(standIn.Configuration);
            services.AddScoped<IRegistryHandler, RegistryHandler>();
            builder.Populate(services);
            new AuthenticationConfiguration().RegisterIoC(builder);
            new TokenHandlingHttpClientConfiguration(standIn.Configuration, services).RegisterIoC(builder);

            var modules = LoadableTypes()
                .Where(IsModule)
                .ToList();
            Assert.NotEmpty(modules);
            foreach (var module in modules)
                ((IIocConfiguration)Activator.CreateInstance(module)).RegisterIoC(builder);
            var container = builder.Build();

            var unresolved = new List<string>();
            foreach (var service in container.ComponentRegistry.Registrations
                         .SelectMany(r => r.Services).OfType<TypedService>()
                         .Where(s => s.ServiceType.Namespace == null || !s.ServiceType.Namespace.StartsWith("Microsoft.")))
            {
                try { container.Resolve(service.ServiceType); }
                catch (Exception e) { unresolved.Add(service.ServiceType.FullName + ": " + e.GetBaseException().Message); }
            }
            Assert.Empty(unresolved);
        }

        /// <summary>
        /// The part's types that load here: Mono has no WindowsFormsIntegration of its own (the test
        /// output carries its stand-in); a type that still can't load is skipped.
        /// </summary>
        private static bool IsModule(Type t)
        {
            // A WPF host type (a field of a WPF type) can't be looked into where WPF is absent.
            try { return typeof(IIocConfiguration).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null; }
            catch (TypeLoadException) { return false; }
        }

        private static IEnumerable<Type> LoadableTypes()
        {
            try { return typeof(TokenHandlingHttpClientConfiguration).Assembly.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}
