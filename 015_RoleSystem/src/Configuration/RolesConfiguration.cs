using Autofac;
using DependencyInjection;
using RoleSystem.ViewModels;

namespace RoleSystem.Configuration
{
    public class RolesConfiguration : IIocConfiguration
    {
        /// <summary>
        /// The list, tree and detail view models are created anew for every resolve, because one
        /// screen takes two of the same kind (available and assigned roles, a role's functions and
        /// all functions).
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<RoleViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<FunctionViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<UserViewModel>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<RoleAssignmentViewModel>().AsSelf().InstancePerDependency();

            builder.RegisterType<RoleListViewModel>().AsSelf().InstancePerDependency();
            // The parameterless constructors: the other ones take a role or a function list, and
            // the list one leaves the drag and drop commands unset.
            builder.RegisterType<RoleDetailViewModel>().AsSelf().UsingConstructor().InstancePerDependency();
            builder.RegisterType<FunctionListViewModel>().AsSelf().UsingConstructor().InstancePerDependency();
            builder.RegisterType<FunctionTreeViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<FunctionDetailViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<NodeTreeViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<NodeDetailViewModel>().AsSelf().InstancePerDependency();
            builder.RegisterType<InfoControlViewModel>().AsSelf().InstancePerDependency();

            // The client keeps no state besides the shared HttpClient and settings.
            builder.RegisterType<RightsManager>().As<IRightsManager>().SingleInstance();
            builder.RegisterType<RoleApiClient>().As<IRoleApiClient>().SingleInstance();
        }
    }
}
