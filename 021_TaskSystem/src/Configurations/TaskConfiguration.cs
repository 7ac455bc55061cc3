/*
 * Registers the task module's view models, dialog, repositories and services with an Autofac
 * container builder through the IIocConfiguration hook, so the rest of the program can resolve
 * them by interface. Each repository and service interface pair is bound as a single instance for
 * the whole container, while the view models and the dialog get scoped or per-resolve lifetimes.
 * RegisterIoC has to run on the builder before the container is built from it.
 */
using Autofac;
using DependencyInjection;
using TaskSystem.Interfaces;
using TaskSystem.Interfaces.Repositories;
using TaskSystem.Interfaces.Services;
using TaskSystem.Repositories;
using TaskSystem.Services;
using TaskSystem.ViewModels;

namespace TaskSystem.Configurations
{
    public class TaskConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // One list view model is shared by everything resolved in the same lifetime scope, so
            // separate scopes each get their own.
            builder.RegisterType<TaskListViewModel>().AsSelf().InstancePerLifetimeScope();
            // Every resolve creates a fresh details view model, so two consumers never share one.
            builder.RegisterType<TaskListDetailsViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<TaskDetailsViewModel>().AsSelf().InstancePerLifetimeScope();

            // SingleInstance gives one repository for the whole container, so any state it holds
            // is shared by all callers across scopes.
            builder.RegisterType<TaskLineRepository>().As<ITaskLineRepository>().SingleInstance();
            builder.RegisterType<TaskLineService>().As<ITaskLineService>().SingleInstance();

            builder.RegisterType<TaskStatusRepository>().As<ITaskStatusRepository>().SingleInstance();
            builder.RegisterType<TaskStatusService>().As<ITaskStatusService>().SingleInstance();

            builder.RegisterType<TaskPriorityRepository>().As<ITaskPriorityRepository>().SingleInstance();
            builder.RegisterType<TaskPriorityService>().As<ITaskPriorityService>().SingleInstance();

            builder.RegisterType<TaskGroupRepository>().As<ITaskGroupRepository>().SingleInstance();
            builder.RegisterType<TaskGroupService>().As<ITaskGroupService>().SingleInstance();

            builder.RegisterType<TaskFollowerRepository>().As<ITaskFollowerRepository>().SingleInstance();
            builder.RegisterType<TaskFollowerService>().As<ITaskFollowerService>().SingleInstance();

            // The dialog is registered per lifetime scope, like the list and details view models,
            // unlike the singleton repositories and services.
            builder.RegisterType<TaskDialog>().As<ITaskDialog>().InstancePerLifetimeScope();

            builder.RegisterType<TaskSetupRepository>().As<ITaskSetupRepository>().SingleInstance();
            builder.RegisterType<TaskSetupService>().As<ITaskSetupService>().SingleInstance();

            builder.RegisterType<TaskItemRepository>().As<ITaskItemRepository>().SingleInstance();
            builder.RegisterType<TaskItemService>().As<ITaskItemService>().SingleInstance();

            builder.RegisterType<TaskAttachmentRepository>().As<ITaskAttachmentRepository>().SingleInstance();
            builder.RegisterType<TaskAttachmentService>().As<ITaskAttachmentService>().SingleInstance();

            builder.RegisterType<TaskMailDefaultRepository>().As<ITaskMailDefaultRepository>().SingleInstance();
            builder.RegisterType<TaskMailDefaultService>().As<ITaskMailDefaultService>().SingleInstance();
        }
    }
}
