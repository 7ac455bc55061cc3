/*
 * Checks that the whitelabel module's Autofac registrations, with the services the hosting shell
 * adds, can build both the value list screen and the value details screen. Resolve throws when any
 * constructor dependency is unregistered, so a missing registration in either place fails this
 * test.
 */
using System.Collections.Generic;
using System.Net.Http;
using Autofac;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using WhitelabelsWPF.Configurations;
using WhitelabelsWPF.ViewModels;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.Whitelabels
{
    public class WhitelabelConfigurationTests
    {
        [Fact]
        public void The_module_with_the_shell_services_builds_both_screens()
        {
            var builder = new ContainerBuilder();
            new WhitelabelConfiguration().RegisterIoC(builder);
            // What the shell (066's IOC) registers for every module.
            builder.Register(c => new ConfigurationBuilder().Build()).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>();
            builder.RegisterType<WindowManager>().As<IWindowManager>();
            // The error recorder takes the dialog handler's place, so nothing opens a window.
            builder.RegisterType<WLErrorRecorder>().As<IDialogHandler>();
            builder.Register(c => new HttpClient());
            // The mapper from WLSetup.Mapper has already passed AutoMapper's configuration check.
            builder.Register(c => WLSetup.Mapper());

            using var container = builder.Build();

            // Resolving walks the whole constructor chain, so every dependency of each screen must
            // be registered.
            Assert.NotNull(container.Resolve<WLWebsiteConfigValueListViewModel>());
            Assert.NotNull(container.Resolve<WLWebsiteConfigValueDetailsViewModel>());
        }
    }
}
