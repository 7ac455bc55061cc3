/*
 * Registers the statistics module's view models, repository and services with an Autofac container
 * builder. Each view model is created once per lifetime scope, while the repository and the four
 * services are single instances shared by everything the container resolves, so any state they
 * keep is shared by every view model that uses them.
 */
using Autofac;
using DependencyInjection;
using Statistics.Interfaces.Repositories;
using Statistics.Interfaces.Services;
using Statistics.Repositories;
using Statistics.Services;
using Statistics.ViewModels;


namespace Statistics.Configurations
{
    public class StatisticConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            // Registered AsSelf, so consumers ask for the concrete view model type rather than an
            // interface.
            builder.RegisterType<TeleStatisticViewModel>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<TeleStatisticRepository>().As<ITeleStatisticRepository>().SingleInstance();

            builder.RegisterType<CDRReportService>().As<ICDRReportService>().SingleInstance();
            builder.RegisterType<TeleStatisticService>().As<ITeleStatisticService>().SingleInstance();

            builder.RegisterType<CDRReportViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<QueueCallbackService>().As<IQueueCallbackService>().SingleInstance();
            builder.RegisterType<QueueCallbackListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<QueueReportViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<QueueReportService>().As<IQueueReportService>().SingleInstance();
        }
    }
}
