using BackendService.WCF.DataService.Contracts;
using BackendService.WCF.DataService.Contracts.Callback;
using System;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.ExceptionServices;
using System.ServiceModel;

namespace BackendService.WCF.Client
{
    /// <summary>
    /// Stands between the caller and the WCF channel. Its transparent proxy implements the service
    /// contract T; each call goes to the current channel, which is opened on the first call (or by
    /// Connect) and opened again after it broke. Opening tries the servers in the factory's
    /// prioritized order. A call that fails is not repeated, since the service may already have
    /// carried it out; the error goes to the caller and the broken channel is dropped.
    /// A client with a callback instance also keeps a heartbeat: while the session is quiet it pings
    /// the service (when the contract is an ICallBackService) and reconnects when the channel is
    /// lost, so that callbacks keep arriving.
    /// </summary>
    internal class WCFServiceProxy<T> : RealProxy, IDisposable where T : IWCFService
    {
        /// <summary>
        /// Milliseconds of quiet before a heartbeat, the ping interval of the older client.
        /// </summary>
        private const long HeartbeatPeriod = 15000;

        private readonly WCFChannelFactory<T> _factory;
        private readonly object _lock = new object();
        private T _channel;
        /// <summary>
        /// Handler on the current channel's Faulted event. The event's sender is WCF's inner
        /// channel object rather than the channel handed out, so the handler holds the channel itself.
        /// </summary>
        private EventHandler _channelFaulted;
        private SynchronizedTimer _heartbeat;
        private bool _disposed;

        /// <param name="factory">Creates the channels; the proxy owns it and disposes it.</param>
        /// <param name="configuration">The configuration the factory was built from.</param>
        /// <param name="autoConnect">Opens a channel at once; otherwise on Connect or the first call.</param>
        public WCFServiceProxy(WCFChannelFactory<T> factory, IWCFConfiguration configuration, bool autoConnect = true)
            : base(typeof(T))
        {
            _factory = factory;
            state = WCFState.Disconnected;
            if (autoConnect)
            {
                try
                {
                    Connect();
                }
                catch
                {
                    // The caller never gets this proxy, so nothing else would release the factory.
                    Dispose();
                    throw;
                }
            }
        }

        public event ConnectedEvent Connected;
        public event DisconnectedEvent Disconnected;
        public event FaultedEvent Faulted;

        public WCFState state { get; private set; }

        /// <summary>
        /// The server address of the open channel; after a loss, the last one used.
        /// </summary>
        public string ConnectedAddress { get; private set; }

        /// <summary>
        /// Opens a channel unless one is open. Throws when no server can be reached.
        /// </summary>
        public void Connect()
        {
            GetChannel();
        }

        /// <summary>
        /// Puts off the next heartbeat: the session has just shown it is alive.
        /// </summary>
        public void ResetHeartbeat()
        {
            _heartbeat?.Reset();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            T channel;
            try
            {
                channel = GetChannel();
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }

            var args = call.Args;
            try
            {
                var result = call.MethodBase.Invoke(channel, args);
                ResetHeartbeat();
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException ex)
            {
                var cause = ex.InnerException ?? ex;
                // A fault is the service's answer and leaves the channel usable; any other
                // communication error or a timeout means the channel can no longer be trusted.
                if (!(cause is FaultException) && (cause is CommunicationException || cause is TimeoutException))
                {
                    Drop(channel, cause);
                }
                return new ReturnMessage(cause, call);
            }
        }

        /// <summary>
        /// Returns the open channel, opening one first when there is none.
        /// </summary>
        private T GetChannel()
        {
            T channel;
            Exception failure;
            lock (_lock)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }
                if (state == WCFState.Connected)
                {
                    return _channel;
                }

                state = WCFState.Connecting;
                failure = OpenChannel();
                if (failure == null)
                {
                    state = WCFState.Connected;
                    if (_factory.HasCallback && _heartbeat == null)
                    {
                        _heartbeat = new SynchronizedTimer(Heartbeat, null, HeartbeatPeriod);
                    }
                }
                else
                {
                    state = WCFState.Faulted;
                }
                channel = _channel;
            }

            if (failure != null)
            {
                Faulted?.Invoke(failure);
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            Connected?.Invoke(ConnectedAddress);
            return channel;
        }

        /// <summary>
        /// Opens a channel to the current server, moving on to the next server while the open fails
        /// for want of a connection. Returns null when a channel is open, else the error.
        /// </summary>
        private Exception OpenChannel()
        {
            var factoryRebuilt = false;
            while (true)
            {
                ICommunicationObject communicationObject = null;
                try
                {
                    // Mono already connects here, .NET in Open.
                    var channel = _factory.CreateNewChannel();
                    communicationObject = (ICommunicationObject)channel;
                    communicationObject.Open();
                    _channelFaulted = (sender, e) => Drop(channel, new CommunicationException($"The channel to {ConnectedAddress} faulted."));
                    communicationObject.Faulted += _channelFaulted;
                    _channel = channel;
                    ConnectedAddress = _factory.CurrentAddress;
                    return null;
                }
                catch (ObjectDisposedException) when (!factoryRebuilt)
                {
                    // The channel factory went down with an earlier channel (Mono closes it when one
                    // of its channels is aborted); no server was tried, so build it anew and go on.
                    communicationObject?.Abort();
                    factoryRebuilt = true;
                    try
                    {
                        _factory.SwitchServer();
                    }
                    catch (Exception)
                    {
                        // Past the last server it starts over from the first, with a new factory.
                    }
                }
                catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException || ex is SocketException)
                {
                    // Mono reports a refused connection as a SocketException.
                    communicationObject?.Abort();
                    try
                    {
                        // Throws once every server has been tried.
                        _factory.SwitchServer();
                    }
                    catch (Exception allTried)
                    {
                        return new EndpointNotFoundException(allTried.Message, ex);
                    }
                }
                catch (Exception ex)
                {
                    communicationObject?.Abort();
                    return ex;
                }
            }
        }

        /// <summary>
        /// Lets go of a broken channel, once; the next call opens a new one.
        /// </summary>
        private void Drop(T channel, Exception cause)
        {
            string address;
            EventHandler channelFaulted;
            lock (_lock)
            {
                if (_disposed || !ReferenceEquals(_channel, channel))
                {
                    return;
                }
                _channel = default(T);
                channelFaulted = _channelFaulted;
                _channelFaulted = null;
                state = WCFState.Faulted;
                address = ConnectedAddress;
            }

            var communicationObject = (ICommunicationObject)channel;
            communicationObject.Faulted -= channelFaulted;
            communicationObject.Abort();

            Faulted?.Invoke(cause);
            Disconnected?.Invoke(address);
        }

        private void Heartbeat(object timerState)
        {
            T channel;
            lock (_lock)
            {
                channel = _channel;
            }
            if (channel == null)
            {
                // Lost: connect again so the service can reach the callback instance.
                Connect();
                return;
            }

            var pingable = channel as ICallBackService;
            if (pingable == null)
            {
                return;
            }
            try
            {
                pingable.Ping();
            }
            catch (Exception ex)
            {
                Drop(channel, ex);
            }
        }

        /// <summary>
        /// Stops the heartbeat, closes the channel (aborting it when it cannot close) and disposes
        /// the channel factory.
        /// </summary>
        public void Dispose()
        {
            T channel;
            string address;
            EventHandler channelFaulted;
            lock (_lock)
            {
                if (_disposed)
                {
                    return;
                }
                _disposed = true;
                _heartbeat?.Dispose();
                _heartbeat = null;
                channel = _channel;
                _channel = default(T);
                channelFaulted = _channelFaulted;
                _channelFaulted = null;
                address = ConnectedAddress;
                state = WCFState.Disconnected;
            }

            if (channel != null)
            {
                var communicationObject = (ICommunicationObject)channel;
                communicationObject.Faulted -= channelFaulted;
                try
                {
                    communicationObject.Close();
                }
                catch
                {
                    communicationObject.Abort();
                }
            }
            _factory.Dispose();

            if (channel != null)
            {
                Disconnected?.Invoke(address);
            }
        }
    }
}
