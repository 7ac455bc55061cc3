/*
 * Registers the employee state, state and schedule clients with Autofac. Each uses a
 * per-dependency lifetime, so no instance is shared.
 */
using Autofac;
using DependencyInjection;
using ApiClients.EmployeeStateAPI;

namespace jalvoTra.Configuration
{
    public class EmployeeStateAPIClientConfiguration : IIocConfiguration
    {
        /// <summary>
        /// If one of these interfaces is registered again elsewhere, Autofac hands out the later
        /// registration unless PreserveExistingDefaults is used.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            builder.RegisterType<EmployeeStateClient>().As<IEmployeeStateClient>().InstancePerDependency();
            builder.RegisterType<StateClient>().As<IStateClient>().InstancePerDependency();
            builder.RegisterType<EmployeeScheduleClient>().As<IEmployeeScheduleClient>().InstancePerDependency();
        }
    }
}
