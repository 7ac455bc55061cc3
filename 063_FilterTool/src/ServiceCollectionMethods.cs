using FilterTool.Implementations;
using FilterTool.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace FilterTool
{
    /// <summary>
    /// Extension methods for ServiceCollection
    /// </summary>
    public static class ServiceCollectionMethods
    {
        /// <summary>
        /// Adds Filters support
        /// </summary>
        /// <param name="services">The services.</param>
        public static IServiceCollection UseFilters(this IServiceCollection services)
        {
            // Scoped, so each request gets its own helper. It reads the query through
            // IHttpContextAccessor, which the host must register separately.
            services.AddScoped<IFilterHelper, FilterHelper>();

            return services;
        }
    }
}
