// Stand-in for the company's WCF order/data service: `mono OrderService.exe --port 5081`.
using System;
using System.Data;
using System.IO;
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
            // The tables it starts with (the programs and menus a user is given): each data/*.xml beside it.
            var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            foreach (var file in Directory.Exists(data) ? Directory.GetFiles(data, "*.xml") : new string[0])
            {
                var tables = new DataSet();
                tables.ReadXml(file);
                foreach (DataTable table in tables.Tables) host.OrderService.Store.Save(table);
            }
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
