using Autofac;
using DependencyInjection;
using UserSettingsWPF.Interfaces;
using UserSettingsWPF.Interfaces.Repositories;
using UserSettingsWPF.Interfaces.Services;
using UserSettingsWPF.Repositories;
using UserSettingsWPF.Services;
using UserSettingsWPF.ViewModels;

namespace UserSettingsWPF.Configurations
{
    /// <summary>
    /// Registers the setting key, setting group and group link screens with their services,
    /// repositories and dialog handler. IConfiguration, IEventAggregator, IWindowManager,
    /// IDialogHandler, HttpClient and IMapper come from the host and the other modules.
    /// </summary>
    public class UserSettingConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<SettingKeyListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<UserSettingGroupListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<UserSettingGroupLinkListViewModel>().AsSelf().InstancePerLifetimeScope();
            // The detail panes beside the lists are resolved anew by each host.
            builder.RegisterType<SettingKeyDetailViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<UserSettingGroupDetailViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<UserSettingGroupLinkDetailViewModel>().AsSelf().InstancePerDependency();

            builder.RegisterType<UserSettingDialogHandler>().As<IUserSettingDialogHandler>().InstancePerLifetimeScope();

            builder.RegisterType<SettingKeyRepository>().As<ISettingKeyRepository>().SingleInstance();
            builder.RegisterType<SettingKeyService>().As<ISettingKeyService>().SingleInstance();
            builder.RegisterType<UserSettingGroupRepository>().As<IUserSettingGroupRepository>().SingleInstance();
            builder.RegisterType<UserSettingGroupService>().As<IUserSettingGroupService>().SingleInstance();
            builder.RegisterType<UserSettingGroupLinkRepository>().As<IUserSettingGroupLinkRepository>().SingleInstance();
            builder.RegisterType<UserSettingGroupLinkService>().As<IUserSettingGroupLinkService>().SingleInstance();
        }
    }
}
