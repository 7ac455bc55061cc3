using System;

namespace Communicator.Light.Client.Interfaces.WebSockets
{
    /// <summary>
    /// Connection members shared by the websocket clients; T is the event the subscriptions
    /// deliver.
    /// </summary>
    public interface IWebsocketClient<T> : IDisposable
    {
        event Delegations.OnConnected OnConnectedEvent;

        event Delegations.OnDisconnected OnDisconnectedEvent;

        bool IsConnected { get; }

        /// <summary>
        /// Starts connecting and returns at once; OnConnectedEvent tells when the socket is open.
        /// </summary>
        void Connect();

        void Disconnect();

        /// <summary>
        /// Stops delivering events to a callback given to a subscribe call.
        /// </summary>
        void UnsubscribeCallback(Action<T> callback);
    }
}
