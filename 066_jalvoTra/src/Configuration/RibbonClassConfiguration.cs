/*
 * Registers thirteen ribbon classes with Autofac under their own concrete types, so they are
 * resolved by class name rather than by interface. Each is InstancePerDependency, so every resolve
 * builds a new ribbon, and two opened screens do not share ribbon state.
 */
using Autofac;
using DependencyInjection;
using jalvoTra.RibbonClasses;

namespace jalvoTra.Configuration
{
    public class RibbonClassConfiguration : IIocConfiguration
    {
        /// <summary>
        /// Autofac fills the constructor parameters of these ribbons from the same container. Any
        /// type they need must therefore be registered there, or resolving the ribbon fails when it
        /// runs.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            // AsSelf with no interface means the ribbon is reachable only by resolving this exact
            // class.
            builder
            .RegisterType<Logins>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<EmployeeRibbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<MobileRibbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<IdentityResetRibbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<ResellerRibbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<ProductRibbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<ResellerMobileRibbon>()
            .AsSelf()
            .InstancePerDependency();

            // The remaining registrations follow the same pattern; a new ribbon class needs its
            // own entry here before it can be resolved.
            builder
            .RegisterType<DDI2Ribbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<PrefixesNVRibbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<SelnoNexRibbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<PriceListProductRibbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<ContractListRibbon>()
            .AsSelf()
            .InstancePerDependency();

            builder
            .RegisterType<SpeedDialPhoneBookExtensionRibbon>()
            .AsSelf()
            .InstancePerDependency();
        }
    }
}
