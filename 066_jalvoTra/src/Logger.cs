/*
 * Resolves the Serilog logger from the container on each access, so it works only after
 * IOC.ConfigureContainer.
 */
using Autofac;
using Serilog;

namespace jalvoTra
{
    public static class Logger
    {
        public static ILogger Log => IOC.diContainer.Resolve<ILogger>();
    }
}
