/*
 * Builds an Autofac container from IdentityWPFConfiguration and AjourReportConfiguration, plus the
 * services a shell provides. It then resolves every identity screen, which proves that each
 * screen's dependencies are registered. It also validates the AutoMapper profile, which throws if
 * any destination member is left unmapped.
 */
using System.Net.Http;
using Autofac;
using Caliburn.Micro;
using IdentityWPF.Configurations;
using IdentityWPF.ViewModels;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityWPFConfigurationTests
    {
        [Fact]
        public void The_module_registers_every_screen_and_the_mapping_profile_is_complete()
        {
            var builder = new ContainerBuilder();
            new IdentityWPFConfiguration().RegisterIoC(builder);
            new AjourReportConfiguration().RegisterIoC(builder);
            // What the shell registers.
            builder.RegisterInstance(new ConfigurationBuilder().Build()).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<WindowManager>().As<IWindowManager>();
            // Registered as an instance, so every repository the container builds gets this one
            // HttpClient.
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(IdentitySetup.Mapper());

            // Resolving a screen with an unregistered dependency throws here, which fails the test
            // before any assert.
            using var container = builder.Build();

            Assert.NotNull(container.Resolve<IdentityClientSecretsViewModel>());
            Assert.NotNull(container.Resolve<IdentityClientSecretFunctionListViewModel>());
            Assert.NotNull(container.Resolve<IdentityClientSecretListViewModel>());
            Assert.NotNull(container.Resolve<IdentityResetViewModel>());
            Assert.NotNull(container.Resolve<IdentityEmployeeNotMigratedViewModel>());
            IdentitySetup.Mapper().ConfigurationProvider.AssertConfigurationIsValid();
        }
    }
}
