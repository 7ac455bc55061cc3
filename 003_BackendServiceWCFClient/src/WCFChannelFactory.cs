/*
 * Builds WCF channel factories for a service interface from a user, a configuration and an
 * optional callback object. The constructor orders the configured servers by weighted random draw,
 * then CreateFactory builds a factory for the server at _currentServer: an http address gets a
 * basic binding with no client certificate, and any other address gets NetTcp with an embedded
 * client certificate plus user name or token credentials. SwitchServer moves on to the next server
 * and rebuilds the factory, throwing once the list wraps. The older WCFServiceClient class below
 * holds a single channel itself, pings it every 15 seconds and replaces it when it faults or
 * closes.
 */
using BackendService.WCF.DataService.Contracts;
using BackendService.WCF.DataService.Contracts.Callback;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;

namespace BackendService.WCF.Client
{
    /// <summary>
    /// Creates a WCF channel based on current set userdetails (and callback instance) and server prioritization made on the configuration parameters
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class WCFChannelFactory<T> : IDisposable where T : IWCFService
    {
        /// <summary>
        /// Replaced as a whole by CreateFactory on each server switch; CreateNewChannel always uses
        /// whichever factory is current.
        /// </summary>
        private ChannelFactory<T> _factory;
        private IUser _user;
        private ICallback _callbackInstance;
        private IWCFConfiguration _configuration;
        /// <summary>
        /// Server addresses in the order they will be tried, fixed once in the constructor;
        /// _currentServer indexes into it.
        /// </summary>
        private List<string> _prioritizedServers;

        public WCFChannelFactory(IUser user, IWCFConfiguration configuration, ICallback callbackInstance = null)
        {
            _user = user;
            _callbackInstance = callbackInstance;
            _configuration = configuration;
            // Must run before CreateFactory, which reads _prioritizedServers[_currentServer];
            // _user must also be set by then, since SetEndpointBehaviors reads its token or its
            // name and password.
            _prioritizedServers = PrioritizeServers(configuration.ServerList, configuration.PriorityList);
            HasCallback = callbackInstance != null;
            CreateFactory();
        }
        /// <summary>
        /// Orders servers by weighted random draw without replacement: each round picks one
        /// remaining server with a chance proportional to its priority. Example: servers A, B, C
        /// with priorities 3, 1, 0 give a total of 4; rand 0 to 2 picks A and rand 3 picks B. A
        /// zero-priority server is never drawn in the first loop, so it ends up among the trailing
        /// shuffled ones.
        /// </summary>
        private List<string> PrioritizeServers(IEnumerable<string> servers, IEnumerable<int> priorityList)
        {
            if (servers == null)
            {
                throw new ArgumentNullException("servers");
            }

            var unPrioritedList = servers.ToList();
            var orderList = new List<string>();
            // With no priorities given, every server gets weight 1, which makes the result a
            // uniform shuffle.
            var localPriorityList = priorityList != null && priorityList.Any() ? priorityList.ToList() : Enumerable.Repeat(1, unPrioritedList.Count).ToList();
            
            // Priorities pair with servers by position, so the two counts must match.
            if (unPrioritedList.Count != localPriorityList.Count)
            {
                throw new ArgumentException("Server/Priority mismatch");
            }
           
            var random = new Random();

            var total = localPriorityList.Sum();
            // Stops when one server is left or only zero-weight servers remain, since
            // random.Next(total) needs a positive total; the loop below places the rest in uniform
            // random order.
            while (localPriorityList.Count > 1 && total > 0)
            {
                var rand = random.Next(total);
                var select = 0;
                // Walks the running sum of weights; the first index whose running sum exceeds rand
                // is the one drawn, then its weight leaves total and both lists drop that index so
                // they stay aligned.
                for(int i = 0; i< localPriorityList.Count; i++)
                {
                    select += localPriorityList[i];
                    if (rand < select)
                    {
                        total = total - localPriorityList[i];
                        orderList.Add(unPrioritedList[i]);
                        unPrioritedList.RemoveAt(i);
                        localPriorityList.RemoveAt(i);
                        break;
                    }
                }

            }
            // Appends whatever is left in uniform random order; with an empty server list nothing
            // is added and the returned list is empty.
            while (unPrioritedList.Any())
            {
                var index = random.Next(unPrioritedList.Count);
                orderList.Add(unPrioritedList[index]);
                unPrioritedList.RemoveAt(index);
            }

            return orderList;
        }


        /// <summary>
        /// The address currently used for WCF connections
        /// </summary>
        public string CurrentAddress => _prioritizedServers[_currentServer];
        
        /// <summary>
        /// True exactly when a callback object was given, which is also when CreateFactory builds a
        /// DuplexChannelFactory.
        /// </summary>
        public readonly bool HasCallback;

        /// <summary>
        /// Switches the current server to the next in the prioritized list of servers. 
        /// If all servers has been tried, the switch fails, and an appropriate exception is thrown
        /// </summary>
        public void SwitchServer()
        {
            // Past the last server, the index wraps to 0 and the factory is rebuilt for the first
            // server before the exception is thrown, so the instance stays usable and a later call
            // starts the list over. Example with three servers: index 2 becomes 3, wraps to 0,
            // then throws.
            _currentServer++;
            if (_currentServer >= _prioritizedServers.Count)
            {
                _currentServer  = 0;
                CreateFactory();
                throw new Exception($"Has been through all servers. ({string.Join(", ",_prioritizedServers)})");
            }
            else
            {
                CreateFactory();
            }
        }


        /// <summary>
        /// Each call returns a new channel from the current factory; channels made before a switch
        /// came from the old factory, which CreateFactory aborts.
        /// </summary>
        public T CreateNewChannel()
        {
            return _factory.CreateChannel();
        }

        /// <summary>
        /// To identify to the service which client owns the call
        /// </summary>
        private readonly Guid _clientID = Guid.NewGuid();
        /// <summary>
        /// Index into _prioritizedServers; 0 is the first server in the drawn order.
        /// </summary>
        private int _currentServer = 0;

        /// <summary>
        /// Builds the complete factory for the current server: binding chosen by its scheme,
        /// endpoint with resolved address and client header, certificate only for non-http
        /// bindings, then credentials.
        /// </summary>
        private void CreateFactory()
        {
            ChannelFactory<T> newFactory;
            var binding = GetBinding();
            var endpoint = GetEndpoint(_prioritizedServers[_currentServer]);
            // Null for http because the basic binding carries no client certificate; the embedded
            // pfx is read from the assembly only for the NetTcp case.
            var certificate = binding is BasicHttpBinding ? null : GetCertificate();

            // A callback object needs a duplex factory so the service can call back into it.
            if (_callbackInstance == null)
            {
                newFactory = new ChannelFactory<T>(binding, endpoint);
            }
            else
            {
                newFactory = new DuplexChannelFactory<T>(_callbackInstance, binding, endpoint);
            }
            newFactory.Credentials.ClientCertificate.Certificate = certificate;
            SetEndpointBehaviors(newFactory);

            // The new factory is stored before the old one is aborted, so _factory never points at
            // an aborted factory.
            var oldFactory = _factory;
            _factory = newFactory;
            //dispose old so that new ones can be used.
            oldFactory?.Abort();
        }



        /// <summary>
        /// Both bindings take the same four timeouts from the configuration; only NetTcp gets
        /// buffer limits, security and reliable-session settings.
        /// </summary>
        private Binding GetBinding()
        {
            // A plain http address (a service on this machine) gets unsecured SOAP over http.
            if (new Uri(_prioritizedServers[_currentServer]).Scheme == Uri.UriSchemeHttp)
            {
                return new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, SendTimeout = _configuration.Timeout, ReceiveTimeout = _configuration.RecieveTime, OpenTimeout = _configuration.OpenTimeout, CloseTimeout = _configuration.CloseTimeout };
            }
            NetTcpBinding netTcpBinding = new NetTcpBinding();

            netTcpBinding.MaxBufferSize = int.MaxValue;
            netTcpBinding.SendTimeout = _configuration.Timeout;
            netTcpBinding.ReceiveTimeout = _configuration.RecieveTime;
            netTcpBinding.OpenTimeout = _configuration.OpenTimeout;
            netTcpBinding.CloseTimeout = _configuration.CloseTimeout;

            netTcpBinding.TransferMode = TransferMode.Buffered;

            netTcpBinding.MaxReceivedMessageSize = int.MaxValue;
            netTcpBinding.MaxBufferSize = int.MaxValue;
            netTcpBinding.MaxBufferPoolSize = int.MaxValue;

            // The TCP transport is authenticated with the client certificate, while each message
            // carries the user name and password set in SetEndpointBehaviors.
            netTcpBinding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            netTcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Certificate;
            netTcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;

            netTcpBinding.ReliableSession.Enabled = _configuration.ReliableSession;

            return netTcpBinding;
        }
        /// <summary>
        /// A DNS host name is resolved and replaced by its first IPv4 address; an IP literal, or a
        /// name with no IPv4 address, is left as written. The replace works on the raw address
        /// text, so every occurrence of the host name in it is swapped.
        /// </summary>
        private EndpointAddress GetEndpoint(string address)
        {
            string updaddress;
            var uri = new Uri(address);
            if (uri.HostNameType == UriHostNameType.Dns)
            {
                var ips = Dns.GetHostEntry(uri.Host).AddressList.Where(x => x.AddressFamily == AddressFamily.InterNetwork);
                if (ips.Count() > 0)
                {
                    updaddress = address.Replace(uri.Host, ips.First().ToString());
                    uri = new Uri(updaddress);
                }
            }

            List<AddressHeader> addressHeaders = new List<AddressHeader>();
            // The per-instance _clientID travels as a header on every message and stays the same
            // across server switches, since only the factory is rebuilt.
            addressHeaders.Add(AddressHeader.CreateAddressHeader("ClientID", "BackendService.WCF", _clientID.ToString()));
            // The expected service identity is given as a fixed DNS name, because the URI host may
            // now be an IP address.
            var endpointAddress = new EndpointAddress(uri, EndpointIdentity.CreateDnsIdentity("api.zalmenix.dk"), addressHeaders.ToArray());
            return endpointAddress;
        }
        /// <summary>
        /// Reads the client.pfx resource under this class's namespace from the executing assembly;
        /// if no such resource exists the stream is null and this throws.
        /// </summary>
        private X509Certificate2 GetCertificate()
        {
            X509Certificate2 cert;
            var dllNamespace = this.GetType().Namespace;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(dllNamespace + ".client.pfx"))
            {
                Byte[] certificate = new Byte[stream.Length];
                stream.Read(certificate, 0, certificate.Length);
                cert = new X509Certificate2(certificate);
            }
            return cert;
        }
        private void SetEndpointBehaviors(ChannelFactory<T> newFactory)
        {
            // Takes the last endpoint behavior as the ClientCredentials; if it is some other type
            // the cast yields null and the assignments below throw.
            var clientCredentials = newFactory.Endpoint.EndpointBehaviors.Last() as ClientCredentials;
            // Service certificate checks apply only to NetTcp; the basic http binding has no
            // transport certificate to check.
            if (!(newFactory.Endpoint.Binding is BasicHttpBinding))
            {
                clientCredentials.ServiceCertificate.SslCertificateAuthentication = new X509ServiceCertificateAuthentication()
                {
                    CertificateValidationMode = X509CertificateValidationMode.ChainTrust,
                    RevocationMode = X509RevocationMode.NoCheck
                };
                clientCredentials.ServiceCertificate.SslCertificateAuthentication.RevocationMode = X509RevocationMode.NoCheck;
            }
            // A non-blank token takes precedence and is sent as the password under a fixed
            // placeholder user name; otherwise the user's own name and password are sent.
            if (!string.IsNullOrWhiteSpace(_user.Token))
            {
                clientCredentials.UserName.UserName = "<Bearer>";
                clientCredentials.UserName.Password = _user.Token;
            }
            else
            {
                clientCredentials.UserName.UserName = _user.Username;
                clientCredentials.UserName.Password = _user.Password;
            }
        }
         /// <summary>
         /// Close can throw on a faulted factory, so Abort is the fallback that still releases it.
         /// </summary>
         public void Dispose()
        {
            try
            {
                _factory.Close();
            }
            catch 
            {
                _factory.Abort();
            }
        }
    }

    #region Obsolete

    /// <summary>
    /// Builds its own factory at construction for a single address with fixed binding settings, and
    /// keeps one channel alive itself.
    /// </summary>
    [Obsolete("Deprecated! Please use WCFServiceFactory instead!")]
    public class WCFServiceClient<T> : IWCFServiceClient<T> where T : class
    {
        private ChannelFactory<T> factory;
        private Guid _clientID;

        private T _channel;
        /// <summary>
        /// Casts the same object held in _channel, so it always reflects whichever channel was
        /// created last.
        /// </summary>
        private IClientChannel Channel => (IClientChannel)_channel;
        public T Client
        {
            get
            {
                // Recreates the channel lazily when none exists or the current one is closed or
                // faulted.
                if (_channel == null || (Channel.State == CommunicationState.Closed) || Channel.State == CommunicationState.Faulted)
                {
                    CreateNewChannel();
                }
                return _channel;
            }
        }

        private System.Timers.Timer pingTimer;

        private WCFServiceClient()
        {
            _clientID = Guid.NewGuid();
        }
        /// <summary>
        /// The private constructors only build the factory; the public ones add credentials and
        /// then open the channel, so the first channel is created after the credentials are in
        /// place.
        /// </summary>
        private WCFServiceClient(string address)
            : this()
        {
            var binding = GetBinding();
            var endpoint = GetEndpoint(address);
            var certificate = GetCertificate();
            factory = new ChannelFactory<T>(binding, endpoint);
            factory.Credentials.ClientCertificate.Certificate = certificate;
        }

        private WCFServiceClient(string address, InstanceContext instanceContext)
            : this()
        {
            var binding = GetBinding();
            var endpoint = GetEndpoint(address);
            var certificate = GetCertificate();
            // The DuplexClient is built only to obtain a ChannelFactory wired to the callback
            // context.
            var cl = new DuplexClient<T>(instanceContext, binding, endpoint);
            factory = cl.ChannelFactory;
            factory.Credentials.ClientCertificate.Certificate = certificate;
        }

        public WCFServiceClient(string address, string username, string password)
            : this(address)
        {
            setEndpointBehaviors(username, password);
            OpenChannel();
        }
        public WCFServiceClient(string address, string username, SecureString securePassword)
            : this(address)
        {
            setEndpointBehaviors(username, ConvertSecureStringToString(securePassword));
            OpenChannel();
        }

        public WCFServiceClient(string address, string username, string password, ICallback callbackService)
            : this(address, new InstanceContext(callbackService))
        {
            setEndpointBehaviors(username, password);
            OpenChannel();
        }
        /// <summary>
        /// Converts the SecureString first, then chains to the plain-password callback constructor.
        /// </summary>
        public WCFServiceClient(string address, string username, SecureString password, ICallback callbackService)
            : this(address, username, ConvertSecureStringToString(password), callbackService)
        {

        }

        /// <summary>
        /// Creates the first channel, starts a 15-second one-shot timer and sends one ping at once
        /// if the channel is a callback service.
        /// </summary>
        private void OpenChannel()
        {
            CreateNewChannel();
            pingTimer = new System.Timers.Timer();
            pingTimer.Elapsed += Heartbeat;
            pingTimer.Interval = 15000;
            // AutoReset is off so Heartbeat restarts the timer itself; a slow ping then delays the
            // next one instead of overlapping it.
            pingTimer.AutoReset = false;
            pingTimer.Enabled = true;
            (_channel as ICallBackService)?.Ping();
        }
        /// <summary>
        /// Each new channel gets an Opened handler, which in turn attaches Faulted so that a fault
        /// replaces the channel.
        /// </summary>
        private void CreateNewChannel()
        {
            _channel = factory.CreateChannel();
            Channel.Opened += Channel_Opened;
        }

        /// <summary>
        /// A failed ping replaces the channel; the finally restarts the timer whether the ping
        /// succeeded or not.
        /// </summary>
        private void Heartbeat(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                try
                {
                    (_channel as ICallBackService)?.Ping();
                }
                catch (Exception)
                {
                    CreateNewChannel();
                }
            }
            finally
            {
                pingTimer.Start();
            }
        }
        /// <summary>
        /// Handlers act on the current _channel, not on sender.
        /// </summary>
        private void Channel_Opened(object sender, EventArgs e)
        {
            Channel.Faulted += Channel_Faulted;
        }
        private void Channel_Faulted(object sender, EventArgs e)
        {
            CreateNewChannel();
        }


        private void setEndpointBehaviors(string userName, string password)
        {
            var clientCredentials = factory.Endpoint.EndpointBehaviors.Last() as ClientCredentials;
            clientCredentials.ServiceCertificate.SslCertificateAuthentication = new X509ServiceCertificateAuthentication()
            {
                CertificateValidationMode = X509CertificateValidationMode.ChainTrust,
                RevocationMode = X509RevocationMode.NoCheck
            };
            clientCredentials.ServiceCertificate.SslCertificateAuthentication.RevocationMode = X509RevocationMode.NoCheck;
            clientCredentials.UserName.UserName = userName;
            clientCredentials.UserName.Password = password;
        }

        private Binding GetBinding()
        {
            NetTcpBinding netTcpBinding = new NetTcpBinding();

            netTcpBinding.MaxBufferSize = int.MaxValue;
            netTcpBinding.SendTimeout = new TimeSpan(0, 0, 60);
            netTcpBinding.TransferMode = TransferMode.Buffered;

            netTcpBinding.MaxReceivedMessageSize = int.MaxValue;
            netTcpBinding.MaxBufferSize = int.MaxValue;
            netTcpBinding.MaxBufferPoolSize = int.MaxValue;

            netTcpBinding.Security.Mode = SecurityMode.TransportWithMessageCredential;
            netTcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Certificate;
            netTcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;

            netTcpBinding.ReliableSession.Enabled = true;

            return netTcpBinding;
        }
        private EndpointAddress GetEndpoint(string address)
        {
            string updaddress = address;
            var uri = new Uri(updaddress);
            if (uri.HostNameType == UriHostNameType.Dns)
            {
                var ips = Dns.GetHostEntry(uri.Host).AddressList.Where(x => x.AddressFamily == AddressFamily.InterNetwork);
                if (ips.Count() > 0)
                {
                    updaddress = address.Replace(uri.Host, ips.First().ToString());
                    uri = new Uri(updaddress);
                }
            }

            var header = AddressHeader.CreateAddressHeader("ClientID", "BackendService.WCF", _clientID.ToString());
            var endpointAddress = new EndpointAddress(uri, EndpointIdentity.CreateDnsIdentity("api.zalmenix.dk"), header);
            return endpointAddress;
        }
        private X509Certificate2 GetCertificate()
        {
            X509Certificate2 cert;
            var dllNamespace = this.GetType().Namespace;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(dllNamespace + ".client.pfx"))
            {
                Byte[] certificate = new Byte[stream.Length];
                stream.Read(certificate, 0, certificate.Length);
                cert = new X509Certificate2(certificate);
            }
            return cert;
        }

        /// <summary>
        /// Copies the secret into unmanaged memory, builds a managed string from it, and zeroes and
        /// frees the unmanaged copy in the finally, even when the copy fails.
        /// </summary>
        private static string ConvertSecureStringToString(SecureString securePassword) 
        {
            if (securePassword == null)
                throw new ArgumentNullException("SecureString cannot be null!");

            IntPtr p = IntPtr.Zero;

            try
            {
                p = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return System.Runtime.InteropServices.Marshal.PtrToStringUni(p);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(p);
            }
        }

        /// <summary>
        /// Each step swallows its own errors, so a failing channel close still lets the factory
        /// close.
        /// </summary>
        public void Dispose()
        {
            if(pingTimer != null)
            {
                pingTimer.Dispose();
            }
            try
            {
                Channel.Close();
            }
            catch { }
            try
            {
                factory.Close();
            }
            catch { }
        }
    }

    /// <summary>
    /// Client class supporting duplex channels
    /// </summary>
    /// <typeparam name="TChannel"></typeparam>
    public class DuplexClient<TChannel> : ClientBase<TChannel> where TChannel : class
    {
        /// <summary>
        /// Only exposes the ClientBase constructor that takes a callback context, binding and
        /// address.
        /// </summary>
        public DuplexClient(InstanceContext callBackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress endpointAddress)
            : base(callBackInstance, binding, endpointAddress)
        {
        }
    }

    #endregion
}
