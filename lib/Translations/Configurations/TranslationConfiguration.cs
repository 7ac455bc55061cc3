/*
 * Registers the translation, language and handler services with Autofac, each as a single instance
 * that every resolver shares.
 */
using Autofac;
using DependencyInjection;
using Translations.Interfaces;
using Translations.Interfaces.Services;
using Translations.Services;

namespace Translations.Configurations
{
    public class TranslationConfiguration : IIocConfiguration
    {
        /// <summary>
        /// The services take the container's HttpClient and IConfiguration.
        /// </summary>
        public void RegisterIoC(ContainerBuilder builder)
        {
            // Because there is a single instance, its constructor reads the base URL from
            // configuration once, and a later configuration change is not picked up.
            builder.RegisterType<TranslationService>().As<ITranslationService>().SingleInstance();
            builder.RegisterType<LanguageService>().As<ILanguageService>().SingleInstance();
            builder.RegisterType<TranslationHandler>().As<ITranslationHandler>().SingleInstance();
        }
    }
}
