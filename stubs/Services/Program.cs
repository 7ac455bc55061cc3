// Stand-in for the company's REST services: the console program that starts the local server.
using System;
using System.IO;
using System.Threading;

namespace Services
{
    public static class Program
    {
        /// <summary>mono Services.exe [--port 5080] [--seed seed.json]; runs until killed.</summary>
        public static int Main(string[] args)
        {
            int port = 5080;
            string seed = null;
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port" when int.TryParse(value, out int p):
                        port = p;
                        i++;
                        break;
                    case "--seed" when value != null:
                        seed = value;
                        i++;
                        break;
                    default:
                        Console.Error.WriteLine("usage: Services.exe [--port N] [--seed file.json]");
                        return 2;
                }
            }

            var host = new ServiceHost { Log = Console.Out };
            if (seed != null)
            {
                host.LoadSeed(File.ReadAllText(seed));
            }
            host.Start(port);
            Console.WriteLine($"Services stand-in listening on {host.BaseAddress}");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
