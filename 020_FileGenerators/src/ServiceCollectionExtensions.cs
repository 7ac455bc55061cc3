/*
 * Registers both format providers and the service that picks between them.
 */
using Microsoft.Extensions.DependencyInjection;
using FileGenerators.Interfaces;
using FileGenerators.Services;
using FileGenerators.Providers;

namespace FileGenerators
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Both providers share the IFileProvider service type, so FileService receives them
        /// together as an enumerable. Scoped lifetime gives one instance per scope.
        /// </summary>
        public static IServiceCollection UseFileProviders(
            this IServiceCollection services
            ) => services.AddScoped<IFileProvider, ExcelProvider>()
                         .AddScoped<IFileProvider, CsvProvider>()
                         .AddScoped<IFileService, FileService>();    
                         

    }
}
