/*
 * Gives each component its Autofac lifetime. The list screens and the dialog handler are shared
 * within one lifetime scope, each ReleaseNoteViewModel is created fresh on every resolve, and
 * repositories and services live once per container. Each topic pairs a repository interface over
 * DTOs with a service interface over Presentations rows.
 */
using Autofac;
using DependencyInjection;
using ReleaseNotesWPF.Interfaces;
using ReleaseNotesWPF.Interfaces.Repositories;
using ReleaseNotesWPF.Interfaces.Services;
using ReleaseNotesWPF.Repositories;
using ReleaseNotesWPF.Services;
using ReleaseNotesWPF.ViewModels;

namespace ReleaseNotesWPF.Configurations
{
    /// <summary>
    /// Registers the release note, software and webhook screens with their services, repositories
    /// and dialog handler. IConfiguration, IEventAggregator, IWindowManager, IDialogHandler,
    /// HttpClient and IMapper come from the host and the other modules.
    /// </summary>
    public class ReleaseNoteConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<ReleaseNoteListViewModel>().AsSelf().InstancePerLifetimeScope();
            // InstancePerDependency, so two resolves never share one editor view model or its
            // state.
            builder.RegisterType<ReleaseNoteViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<SoftwareListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ReleaseWebhookListViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<ReleaseDialogHandler>().As<IReleaseDialogHandler>().InstancePerLifetimeScope();

            // SingleInstance components are built from the root scope. Whatever they depend on is
            // therefore taken from there as well and shared by every screen.
            builder.RegisterType<ReleaseNoteRepository>().As<IReleaseNoteRepository>().SingleInstance();
            builder.RegisterType<ReleaseNoteService>().As<IReleaseNoteService>().SingleInstance();

            builder.RegisterType<SoftwareRepository>().As<ISoftwareRepository>().SingleInstance();
            builder.RegisterType<SoftwareService>().As<ISoftwareService>().SingleInstance();

            builder.RegisterType<ReleaseWebhookRepository>().As<IReleaseWebhookRepository>().SingleInstance();
            builder.RegisterType<ReleaseWebhookService>().As<IReleaseWebhookService>().SingleInstance();
        }
    }
}
