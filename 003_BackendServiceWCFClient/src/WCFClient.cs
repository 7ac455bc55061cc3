/*
 * Adapts a WCFServiceProxy to the IWCFClient interface: Instance exposes the proxy's transparent
 * proxy as the service interface, and connecting, the three events, state, connected address and
 * disposal all forward to that same proxy. The two-type subclass only adds the callback object it
 * was built with.
 */
using BackendService.WCF.DataService.Contracts;
using BackendService.WCF.DataService.Contracts.Callback;

namespace BackendService.WCF.Client
{
    internal class WCFClient<T> : IWCFClient<T> where T : IWCFService
    {
        private WCFServiceProxy<T> _proxy;

        public WCFClient(WCFServiceProxy<T> proxy)
        {
            _proxy = proxy;
        }
        /// <summary>
        /// Each read asks the proxy for its transparent proxy and casts it, so calls made on it
        /// pass through the proxy.
        /// </summary>
        public T Instance => (T)_proxy.GetTransparentProxy();

        public void Connect()
        {
            _proxy.Connect();
        }

        /// <summary>
        /// Handlers are attached to the proxy's own event, so removing one needs the same delegate
        /// instance.
        /// </summary>
        public event ConnectedEvent ConnectedEventHandler
        {
            add
            {
                _proxy.Connected += value;
            }
            remove
            {
                _proxy.Connected -= value;
            }
        }
        public event DisconnectedEvent DisconnectedEventHandler
        {
            add
            {
                _proxy.Disconnected += value;
            }
            remove
            {
                _proxy.Disconnected -= value;
            }
        }
        public event FaultedEvent FaultedEventHandler
        {
            add
            {
                _proxy.Faulted += value;
            }
            remove
            {
                _proxy.Faulted -= value;
            }
        }

        public WCFState State => _proxy.state;

        public string ConnectedAddress => _proxy.ConnectedAddress;

        public void Dispose()
        {
            _proxy.Dispose();
        }
    }

    internal class WCFClient<T, TCallback> : WCFClient<T>, IWCFClient<T, TCallback> where T : IWCFService where TCallback : ICallback
    {
        /// <summary>
        /// Only stored for callers; WCFServiceFactory passes the same object to the channel factory
        /// when it builds the proxy.
        /// </summary>
        public TCallback CallbackInstance { get; }

        public WCFClient(WCFServiceProxy<T> proxy, TCallback callbackInstance) : base(proxy)
        {
            CallbackInstance = callbackInstance;
        }
    }
}
