namespace MessageTemplates.Configuration
{
    using Autofac;

    using DependencyInjection;

    using global::MessageTemplates.ViewModels;

    /// <summary>
    /// Registers the message template screens. IEventAggregator comes from the shell; the
    /// communicator repository is not resolved but handed to the view models by their forms.
    /// </summary>
    public class MessagesConfiguration : IIocConfiguration
    {
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<MessagesListViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<MessageDetailsViewModel>().AsSelf().InstancePerLifetimeScope();
        }
    }
}
