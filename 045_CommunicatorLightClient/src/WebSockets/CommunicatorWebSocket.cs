/*
 * Connects to the websocket at CommunicatorWebSocketUrl and exposes six typed events for employee
 * state, contacts, default extension and update notices. The constructor ties each event, by its
 * member name as a string, to a server notification name through the base class's BindNotifyEvent.
 * It also hooks the connect and disconnect handlers. Subscribe, SubscribeWithCompany and
 * Unsubscribe build SocketMessage objects and hand them to the base class, which passes
 * CommunicatorEvent values to the supplied callback.
 */
using Authentication;
using BackendService.Contracts.Socket;
using Communicator.Light.Client.Bases.WebSocket;
using Communicator.Light.Client.Bases.WebSockets;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Interfaces.WebSockets;
using Communicator.Services.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;

namespace Communicator.Light.Client.WebSockets
{
    public class CommunicatorWebSocket : BaseWebsocketClient<CommunicatorEvent>, ICommunicatorWebSocket
    {
        public event Action<EmployeeStateEntry> EmployeeStateChangeEvent;

        public event Action<EmployeeStateEntry> EmployeeStateEndEvent;

        public event Action<Contact> ContactUpdateEvent;

        public event Action<DefaultExtension> DefaultExtensionChangeEvent;

        public event Action<int> ContactDeletedEvent;

        public event Action<bool> OnUpdateEvent;

        public CommunicatorWebSocket(ITokenManager tokenManager, IConfiguration configuration, IAuthenticationClient authenticationClient)
            : base(tokenManager, configuration["CommunicatorWebSocketUrl"], authenticationClient)
        {
            // The first string of each pair is the name of one of the events declared above,
            // letter for letter, so renaming an event means renaming its string too.
            BindNotifyEvent("EmployeeStateChangeEvent", "NotifyEmployeeStateChange");
            BindNotifyEvent("ContactUpdateEvent", "NotifyContactChanged");
            BindNotifyEvent("DefaultExtensionChangeEvent", "NotifyDefaultExtensionChanged");
            BindNotifyEvent("ContactDeletedEvent", "NotifyContactDeleted");
            BindNotifyEvent("OnUpdateEvent", "NotifyUpdate");
            BindNotifyEvent("EmployeeStateEndEvent", "NotifyEmployeeStateEnding");

            // Both handlers below have empty bodies, so these subscriptions start no work of their
            // own.
            OnConnectedEvent += CommunicatorWebSocket_OnConnectedEvent;
            OnDisconnectedEvent += CommunicatorWebSocket_OnDisconnectedEvent;
        }

        /// <summary>
        /// Sends Subscribe with null parameters, so no company travels in the message;
        /// SubscribeWithCompany is the form that names one.
        /// </summary>
        public void Subscribe(int company, Action<CommunicatorEvent> callback)
        {
            var message = new SocketMessage
            {
                Function = "Subscribe",
                Parameters = null
            };

            SubscribeToService(message, callback);
        }

        /// <summary>
        /// Wraps the single company in a one-element list; for example, company 7 gives Companies
        /// [7].
        /// </summary>
        public void SubscribeWithCompany(int company, Action<CommunicatorEvent> callback)
        {
            var message = new SocketMessage
            {
                Function = "SubscribeWithCompany",
                Parameters = new CommunicatorSocketParameter
                {
                    Companies = new List<int> { company }
                }
            };

            SubscribeToService(message, callback);
        }

        /// <summary>
        /// Sends Unsubscribe with null parameters, naming no company.
        /// </summary>
        public void Unsubscribe()
        {
            var message = new SocketMessage
            {
                Function = "Unsubscribe",
                Parameters = null
            };

            UnsubscribeToService(message);
        }

        private void CommunicatorWebSocket_OnConnectedEvent()
        {
        }

        private void CommunicatorWebSocket_OnDisconnectedEvent()
        {
        }
    }
}
