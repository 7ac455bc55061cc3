// Stand-in for the company's WCF order/data service: `mono OrderService.exe --port 5081`.
using System;
using System.Threading;

namespace OrderService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = 5081;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
            }
            var host = new OrderServiceHost();
            host.Start(port);
            Console.WriteLine("Order service stand-in at " + host.Address + ", data service at " + host.DataServiceAddress);
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            host.Stop();
        }
    }
}
