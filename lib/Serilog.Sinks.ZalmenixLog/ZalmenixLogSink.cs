// Written from its caller (066_jalvoTra/src/IpnLoggerConfiguration.cs): the company's Serilog sink to its log service (namespace Serilog.Sinks.ZalmenixLog, which no part holds).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Json;

namespace Serilog.Sinks.ZalmenixLog
{
    /// <summary>
    /// Where the log sink sends the program's log events: the log service at LogServiceUrl (the
    /// "LogURL" setting), through the given client.
    /// </summary>
    public class ZalmenixLogSinkOptions
    {
        public HttpClient HttpClient { get; set; }
        public string LogServiceUrl { get; set; }
    }

    /// <summary>
    /// Posts each log event, as Serilog's JSON, to {LogServiceUrl}/api/log. Logging never stops
    /// the program: a failed post is dropped and reported to Serilog's SelfLog.
    /// </summary>
    public class ZalmenixLogSink : ILogEventSink
    {
        private readonly ZalmenixLogSinkOptions options;
        private readonly JsonFormatter formatter = new JsonFormatter(renderMessage: true);

        public ZalmenixLogSink(ZalmenixLogSinkOptions options)
        {
            this.options = options;
        }

        public void Emit(LogEvent logEvent)
        {
            if (options.HttpClient == null || string.IsNullOrEmpty(options.LogServiceUrl))
                return;
            var json = new StringWriter();
            formatter.Format(logEvent, json);
            var content = new StringContent(json.ToString(), Encoding.UTF8, "application/json");
            options.HttpClient.PostAsync(options.LogServiceUrl.TrimEnd('/') + "/api/log", content)
                .ContinueWith(t =>
                {
                    if (t.IsFaulted)
                        Serilog.Debugging.SelfLog.WriteLine("Log event not sent: {0}", t.Exception.GetBaseException().Message);
                });
        }
    }

    public static class ZalmenixLogSinkExtensions
    {
        /// <summary>Writes the log events to the log service (see ZalmenixLogSink).</summary>
        public static LoggerConfiguration ZalmenixLogSink(this LoggerSinkConfiguration sinkConfiguration, ZalmenixLogSinkOptions options)
        {
            return sinkConfiguration.Sink(new ZalmenixLogSink(options));
        }
    }
}
