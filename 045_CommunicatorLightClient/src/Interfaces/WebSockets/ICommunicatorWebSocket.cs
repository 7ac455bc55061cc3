/*
 * Declares the communicator event socket: typed events for employee states, contacts, default
 * extensions and updates, plus per-company subscription with a CommunicatorEvent callback.
 */
using Communicator.Services.DTO;
using System;

namespace Communicator.Light.Client.Interfaces.WebSockets
{
    public interface ICommunicatorWebSocket : IWebsocketClient<CommunicatorEvent>
    {
        event Action<EmployeeStateEntry> EmployeeStateChangeEvent;

        event Action<EmployeeStateEntry> EmployeeStateEndEvent;

        event Action<Contact> ContactUpdateEvent;

        event Action<DefaultExtension> DefaultExtensionChangeEvent;

        event Action<int> ContactDeletedEvent;

        event Action<bool> OnUpdateEvent;

        void Subscribe(int company, Action<CommunicatorEvent> callback);

        void SubscribeWithCompany(int company, Action<CommunicatorEvent> callback);

        /// <summary>
        /// Takes no company, unlike IAsteriskWebsocket.Unsubscribe.
        /// </summary>
        void Unsubscribe();
    }
}
