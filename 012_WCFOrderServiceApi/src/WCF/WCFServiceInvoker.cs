using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WCFOrderServiceApi.WCF
{
    /// <summary>
    /// Carries each call of WCFOrderService to the order service at one address. Every call gets
    /// a fresh channel from a channel factory kept per contract, and, once a token is set, the
    /// "TokenHeader" header in namespace "TokenNameSpace" that the service checks before an
    /// operation runs (WebOrderModel.WCFServiceClasses.TokenControl).
    /// </summary>
    public class WCFServiceInvoker : IDisposable
    {
        private const string TokenHeaderName = "TokenHeader";
        private const string TokenHeaderNamespace = "TokenNameSpace";

        private readonly EndpointAddress _endpointAddress;
        private readonly Dictionary<Type, ChannelFactory> _factories = new Dictionary<Type, ChannelFactory>();

        public WCFServiceInvoker(string endpointAddress)
        {
            _endpointAddress = new EndpointAddress(endpointAddress);
        }

        /// <summary>
        /// The session token sent with every call; null or empty sends no header.
        /// </summary>
        public string Token { get; set; }

        public TResult InvokeService<TChannel, TResult>(Func<TChannel, TResult> invokeHandler) where TChannel : class
        {
            var channel = GetFactory<TChannel>().CreateChannel();
            var contextChannel = (IClientChannel)channel;
            try
            {
                TResult result;
                using (new OperationContextScope(contextChannel))
                {
                    var token = Token;
                    if (!string.IsNullOrEmpty(token))
                    {
                        OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader(TokenHeaderName, TokenHeaderNamespace, token));
                    }
                    result = invokeHandler(channel);
                }
                contextChannel.Close();
                return result;
            }
            catch when (contextChannel.State == CommunicationState.Opened)
            {
                // The error (a fault from the service, a message that could not be written) left the
                // channel open: it is closed as after a result. Under Mono an abort also aborts the
                // channels of the factory, which cancels the other calls in flight.
                contextChannel.Close();
                throw;
            }
            catch
            {
                // A faulted or failed channel cannot be closed cleanly; the error goes to the caller.
                contextChannel.Abort();
                // Mono disposes the channel factory along with an aborted channel; the next call
                // builds a new one.
                lock (_factories) _factories.Remove(typeof(TChannel));
                throw;
            }
        }

        public void InvokeService<TChannel>(Action<TChannel> invokeHandler) where TChannel : class
        {
            InvokeService<TChannel, object>(channel =>
            {
                invokeHandler(channel);
                return null;
            });
        }

        private ChannelFactory<TChannel> GetFactory<TChannel>()
        {
            lock (_factories)
            {
                if (!_factories.TryGetValue(typeof(TChannel), out var factory))
                {
                    factory = new ChannelFactory<TChannel>(CreateBinding(_endpointAddress.Uri), _endpointAddress);
                    // Opened here, once: Mono's CreateChannel opens a new factory itself, which fails on a second thread meanwhile.
                    factory.Open();
                    _factories.Add(typeof(TChannel), factory);
                }
                return (ChannelFactory<TChannel>)factory;
            }
        }

        /// <summary>
        /// SOAP over HTTP, with transport security for an https address. Data sets, zipped tables
        /// and files travel in one message, so the size limits are lifted, and long queries get
        /// ten minutes.
        /// </summary>
        private static Binding CreateBinding(Uri address)
        {
            var binding = new BasicHttpBinding(string.Equals(address.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
                ? BasicHttpSecurityMode.Transport
                : BasicHttpSecurityMode.None);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxBufferPoolSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = 64;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.SendTimeout = TimeSpan.FromMinutes(10);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
            return binding;
        }

        public void Dispose()
        {
            lock (_factories)
            {
                foreach (var factory in _factories.Values)
                {
                    try
                    {
                        factory.Close();
                    }
                    catch
                    {
                        factory.Abort();
                    }
                }
                _factories.Clear();
            }
        }
    }
}
