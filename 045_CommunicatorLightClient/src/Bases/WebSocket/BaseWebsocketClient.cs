using Authentication;
using Communicator.Light.Client.Bases.WebSockets;
using Communicator.Light.Client.Converters;
using Communicator.Light.Client.Interfaces.Clients;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Communicator.Light.Client.Bases.WebSocket
{
    /// <summary>
    /// Websocket connection to one service. Messages both ways are SocketMessage JSON. An incoming
    /// message whose Function was bound with BindNotifyEvent raises that event with Parameters as
    /// its argument; any other message carries a T in Parameters and goes to every subscribed
    /// callback. Events and callbacks run on the receiving thread.
    /// </summary>
    public abstract class BaseWebsocketClient<T> : IDisposable where T : class
    {
        private static readonly TimeSpan closeTimeout = TimeSpan.FromSeconds(5);

        private readonly ITokenManager tokenManager;
        private readonly string url;
        private readonly IAuthenticationClient authenticationClient;

        /// <summary>
        /// Server notify function name to the name of the event it raises.
        /// </summary>
        private readonly Dictionary<string, string> notifyBindings = new Dictionary<string, string>();
        private readonly List<Action<T>> callbacks = new List<Action<T>>();
        private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);

        private readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            Converters = new JsonConverter[] { new AsteriskEventConverter() }
        });

        private ClientWebSocket socket;
        private CancellationTokenSource cancellation;

        public event Delegations.OnConnected OnConnectedEvent;

        public event Delegations.OnDisconnected OnDisconnectedEvent;

        protected BaseWebsocketClient(ITokenManager tokenManager, string url, IAuthenticationClient authenticationClient)
        {
            this.tokenManager = tokenManager;
            this.url = url;
            this.authenticationClient = authenticationClient;
        }

        public bool IsConnected => socket?.State == WebSocketState.Open;

        /// <summary>
        /// Makes the server notification notifyFunction raise the event called eventName on this
        /// instance.
        /// </summary>
        protected void BindNotifyEvent(string eventName, string notifyFunction)
        {
            notifyBindings[notifyFunction] = eventName;
        }

        /// <summary>
        /// Fetches a websocket token and opens the connection in the background. Nothing is raised
        /// when no token is given or the connection fails.
        /// </summary>
        public void Connect()
        {
            if (IsConnected)
            {
                return;
            }

            Task.Run(ConnectAsync);
        }

        private async Task ConnectAsync()
        {
            ClientWebSocket ws = null;
            CancellationTokenSource cts = null;

            try
            {
                var token = await authenticationClient.Authenticate();

                if (token == null)
                {
                    return;
                }

                ws = new ClientWebSocket();

                var accessToken = tokenManager.GetAccessToken();
                if (!string.IsNullOrEmpty(accessToken))
                {
                    ws.Options.SetRequestHeader("Authorization", "Bearer " + accessToken);
                }

                cts = new CancellationTokenSource();
                var separator = url.Contains("?") ? "&" : "?";
                await ws.ConnectAsync(new Uri(url + separator + "token=" + Uri.EscapeDataString(token)), cts.Token);
            }
            catch (Exception)
            {
                ws?.Dispose();
                cts?.Dispose();
                return;
            }

            socket = ws;
            cancellation = cts;

            var receiving = ReceiveLoop(ws, cts.Token);
            OnConnectedEvent?.Invoke();
            await receiving;
        }

        private async Task ReceiveLoop(ClientWebSocket ws, CancellationToken token)
        {
            var buffer = new byte[8192];

            try
            {
                while (ws.State == WebSocketState.Open)
                {
                    using (var stream = new MemoryStream())
                    {
                        WebSocketReceiveResult result;
                        do
                        {
                            result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), token);

                            if (result.MessageType == WebSocketMessageType.Close)
                            {
                                if (ws.State == WebSocketState.CloseReceived)
                                {
                                    await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                                }
                                return;
                            }

                            stream.Write(buffer, 0, result.Count);
                        }
                        while (!result.EndOfMessage);

                        if (result.MessageType == WebSocketMessageType.Text)
                        {
                            HandleMessage(Encoding.UTF8.GetString(stream.ToArray()));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A dropped or disposed socket ends the loop like a close does.
            }
            finally
            {
                OnDisconnectedEvent?.Invoke();
            }
        }

        private void HandleMessage(string json)
        {
            try
            {
                var message = JObject.Parse(json);
                var function = message["Function"]?.Value<string>();
                var parameters = message["Parameters"];

                if (function != null && notifyBindings.TryGetValue(function, out var eventName))
                {
                    RaiseBoundEvent(eventName, parameters);
                    return;
                }

                if (parameters == null || parameters.Type == JTokenType.Null)
                {
                    return;
                }

                // Unknown event types read as null and reach no callback.
                var data = parameters.ToObject<T>(serializer);
                if (data == null)
                {
                    return;
                }

                Action<T>[] current;
                lock (callbacks)
                {
                    current = callbacks.ToArray();
                }

                foreach (var callback in current)
                {
                    callback(data);
                }
            }
            catch (Exception)
            {
                // One unreadable message, or a failing handler, does not end the connection.
            }
        }

        /// <summary>
        /// Reads the event's backing delegate by name and calls it with Parameters read as the
        /// delegate's argument type.
        /// </summary>
        private void RaiseBoundEvent(string eventName, JToken parameters)
        {
            FieldInfo field = null;
            for (var type = GetType(); type != null && field == null; type = type.BaseType)
            {
                field = type.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            }

            if (!(field?.GetValue(this) is Delegate handler))
            {
                return;
            }

            var argumentType = handler.GetType().GetMethod("Invoke").GetParameters()[0].ParameterType;
            var argument = parameters?.ToObject(argumentType, serializer);

            handler.DynamicInvoke(argument);
        }

        /// <summary>
        /// Adds the callback and sends the subscribe message; when not connected only the callback is
        /// added.
        /// </summary>
        protected void SubscribeToService(SocketMessage message, Action<T> callback)
        {
            lock (callbacks)
            {
                if (callback != null && !callbacks.Contains(callback))
                {
                    callbacks.Add(callback);
                }
            }

            Send(message);
        }

        /// <summary>
        /// Sends the unsubscribe message; the callbacks stay until UnsubscribeCallback.
        /// </summary>
        protected void UnsubscribeToService(SocketMessage message)
        {
            Send(message);
        }

        public void UnsubscribeCallback(Action<T> callback)
        {
            lock (callbacks)
            {
                callbacks.Remove(callback);
            }
        }

        private void Send(SocketMessage message)
        {
            var ws = socket;
            if (ws == null || ws.State != WebSocketState.Open)
            {
                return;
            }

            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message));

            // Run on the pool so a caller on the UI thread does not deadlock on its own context.
            Task.Run(async () =>
            {
                await sendLock.WaitAsync();
                try
                {
                    await ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                }
                finally
                {
                    sendLock.Release();
                }
            }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Closes the connection; OnDisconnectedEvent follows when it had been open. Connect may be
        /// called again afterwards.
        /// </summary>
        public void Disconnect()
        {
            var ws = socket;
            var cts = cancellation;
            socket = null;
            cancellation = null;

            if (ws == null)
            {
                return;
            }

            try
            {
                if (ws.State == WebSocketState.Open)
                {
                    Task.Run(() => ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None)).Wait(closeTimeout);
                }
            }
            catch (Exception)
            {
                // The socket goes away below either way.
            }

            cts?.Cancel();
            ws.Dispose();
            cts?.Dispose();
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
