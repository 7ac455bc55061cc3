/*
 * Registers a shared Serilog logger that sends events over HTTP to a log service, with the service
 * URL taken from configuration and the HttpClient from the container. Every event carries fixed
 * properties read from configuration when the logger is built. A nested enricher adds per-event
 * properties: the logged-in user, the selected company, and the main window's current and open
 * programs.
 */
using System;
using Autofac;
using DependencyInjection;
using Microsoft.Extensions.Configuration;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Sinks.ZalmenixLog;

namespace jalvoTra
{
    class IpnLoggerConfiguration : IIocConfiguration
    {
        private readonly IConfiguration configuration;

        public IpnLoggerConfiguration(IConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public void RegisterIoC(ContainerBuilder builder)
        {
            // Registered through a lambda without As, so the container exposes it as the Serilog
            // ILogger that ConfigureLogger returns; SingleInstance means configuration is read and
            // the HttpClient resolved only once, on first resolve.
            builder.Register(context => ConfigureLogger(context, configuration))
                .SingleInstance();
        }

        private ILogger ConfigureLogger(IComponentContext context, IConfiguration configuration)
        {
            var defaultLogLevel = LogEventLevel.Information;
            // The comparison is exact and case-sensitive: only the value development gives Debug,
            // while any other value or a missing key keeps Information.
            if (configuration["Environment"] == "development")
            {
                defaultLogLevel = LogEventLevel.Debug;
            }

            // A missing configuration key gives a null property value rather than an error;
            // ContextEnricher is created once here, so its ApplicationVersion stays fixed for the
            // logger's lifetime.
            return new LoggerConfiguration()
                .MinimumLevel.Is(defaultLogLevel)
                .Enrich.WithProperty("runningenv", configuration["Environment"])
                .Enrich.WithProperty("application", configuration["Application"])
                .Enrich.WithProperty("whitelabel", configuration["WLoperatorID"])
                .Enrich.With<ContextEnricher>()
                .Enrich.FromLogContext()
                .WriteTo.ZalmenixLogSink(
                    GetZalmenixLogSinkOptions(configuration["LogURL"], context.Resolve<System.Net.Http.HttpClient>()))
                .CreateLogger();
        }

        private ZalmenixLogSinkOptions GetZalmenixLogSinkOptions(string url, System.Net.Http.HttpClient client)
        {
            return new ZalmenixLogSinkOptions()
            {
                HttpClient = client,
                LogServiceUrl = url
            };
        }

        private class ContextEnricher : ILogEventEnricher
        {
            private readonly RequestContext context = new RequestContext();
            
            public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
            {
                // IfAbsent keeps any value the event already carries under the same name, while
                // the SelectedCompanyId, ProgramName and OpenPrograms properties below always
                // overwrite.
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("RequestContext_ApplicationVersion", context.ApplicationVersion));
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("RequestContext_User", context.User));
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("RequestContext_Login", context.Login));
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("RequestContext_EmployeeId", context.EmployeeId));
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("RequestContext_CompanyId", context.CompanyId));
                logEvent.AddOrUpdateProperty((propertyFactory.CreateProperty("SelectedCompanyId", Helper.company?.Id ?? 0)));
                if (RadMain.Instance != null)
                {
                    var openPrograms = "";
                    if (RadMain.Instance.hOpenPrograms != null)
                    {
                        foreach (var program in RadMain.Instance.hOpenPrograms)
                        {
                            if (program.MdiChild?.Program == null) continue;
                            // Builds a comma-separated list of program IDs and skips entries
                            // without a program; e.g. IDs 4 and 9 give "4, 9", and no programs
                            // give an empty string.
                            openPrograms = String.IsNullOrEmpty(openPrograms)
                                ? $"{program.MdiChild?.Program?.ID ?? 0}"
                                : openPrograms + $", {program.MdiChild?.Program?.ID ?? 0}";
                        }
                    }
                    // Falls back to Helper.SystemName when there is no current program or it has
                    // no program attached.
                    logEvent.AddOrUpdateProperty(propertyFactory.CreateProperty("ProgramName",  RadMain.Instance.Currentprogram != null ? (RadMain.Instance.Currentprogram.program != null ? RadMain.Instance.Currentprogram.program.MenuName : Helper.SystemName) : Helper.SystemName));
                    logEvent.AddOrUpdateProperty((propertyFactory.CreateProperty("OpenPrograms", openPrograms)));
                }
            }

            private class RequestContext
            {
                /// <summary>
                /// These are read again on every event, so they follow login changes; missing login
                /// data gives an empty string or 0.
                /// </summary>
                public string User => Helper.loginResult?.UserLogin?.Name ?? "";
                public string Login => Helper.loginResult?.UserLogin?.Login ?? "";
                public int EmployeeId => Helper.loginResult?.UserLogin?.ID ?? 0;
                public int CompanyId => Helper.loginResult?.UserLogin?.Company ?? 0;
                public string ApplicationVersion = RadMain.VersionStr;
            }
        }
    }
}
