using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Configuration;
using Services;

namespace Enterprise.Tests.ServicesStandIn
{
    /// <summary>
    /// The local stand-in for the company's REST services on a free port (or the one given), with the program's own
    /// settings file (066_jalvoTra/appsettings.json) pointed at it: every address a client reads
    /// reaches the stand-in under the path the settings give it ("/office/…" for the gateway).
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public ServiceHost Host { get; } = new ServiceHost();

        public IConfiguration Configuration { get; }

        public StandIn(IDictionary<string, string> more = null, int port = 0)
        {
            Host.Start(port);
            var settings = JsonNode.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json"))).AsObject()
                .ToDictionary(x => x.Key, x => x.Value.GetValue<string>().Replace("127.0.0.1:5080", "127.0.0.1:" + Host.Port));
            settings["WLoperatorID"] = "1";
            foreach (var pair in more ?? new Dictionary<string, string>())
                settings[pair.Key] = pair.Value;
            Configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
        }

        /// <summary>Puts items in as the service would keep them, e.g. Seed("/office/HubSpot/v1/Info/7", new { id = 7 }).</summary>
        public void Seed(string path, params object[] items) =>
            Host.LoadSeed(new JsonObject { [path] = System.Text.Json.JsonSerializer.SerializeToNode(items) }.ToJsonString());

        /// <summary>What the stand-in keeps under the path's family.</summary>
        public List<JsonObject> Stored(string path) => Host.Stored(path);

        public void Dispose() => Host.Stop();
    }
}
