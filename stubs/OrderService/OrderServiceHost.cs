// Stand-in for the company's WCF order/data service: hosts both stand-ins on one port of this
// machine with a plain BasicHttpBinding (what Mono's ServiceHost serves).
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using BackendService.OCH.Contracts.Contracts.OperatorInformation;
using BackendService.OCH.Contracts.Contracts.Transport;
using WCFOrderServiceApi.WCF;

namespace OrderService
{
    /// <summary>
    /// The order service answers at http://127.0.0.1:{port}/WCFOrderService.svc (the
    /// WosEndpointAddress setting); the data service's contracts at
    /// http://127.0.0.1:{port}/OCH/{PortingService|PortingQueryService|NumberRangeService|OperatorWCFService}.
    /// </summary>
    public class OrderServiceHost : IDisposable
    {
        private ServiceHost _orderHost;
        private ServiceHost _dataHost;

        public string Address { get; private set; }
        public string DataServiceAddress { get; private set; }
        public OrderServiceStandIn OrderService { get; private set; }
        public DataServiceStandIn DataService { get; private set; }

        public void Start(int port)
        {
            var root = "http://127.0.0.1:" + port;
            Address = root + "/WCFOrderService.svc";
            DataServiceAddress = root + "/OCH/";
            OrderService = new OrderServiceStandIn(new TableStore());
            DataService = new DataServiceStandIn();

            _orderHost = new ServiceHost(OrderService);
            _orderHost.AddServiceEndpoint(typeof(IWCFOrderService), Binding(), Address);
            _orderHost.Open();

            _dataHost = new ServiceHost(DataService);
            _dataHost.AddServiceEndpoint(typeof(IPortingService), Binding(), DataServiceAddress + "PortingService");
            _dataHost.AddServiceEndpoint(typeof(IPortingQueryService), Binding(), DataServiceAddress + "PortingQueryService");
            _dataHost.AddServiceEndpoint(typeof(INumberRangeService), Binding(), DataServiceAddress + "NumberRangeService");
            _dataHost.AddServiceEndpoint(typeof(IOperatorInformationService), Binding(), DataServiceAddress + "OperatorWCFService");
            _dataHost.Open();
        }

        public void Stop()
        {
            foreach (var host in new[] { _orderHost, _dataHost })
            {
                if (host == null) continue;
                try { host.Close(); } catch { host.Abort(); }
            }
            _orderHost = _dataHost = null;
        }

        public void Dispose() => Stop();

        private static Binding Binding()
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                SendTimeout = TimeSpan.FromMinutes(10),
                ReceiveTimeout = TimeSpan.FromMinutes(10),
            };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            return binding;
        }
    }
}
