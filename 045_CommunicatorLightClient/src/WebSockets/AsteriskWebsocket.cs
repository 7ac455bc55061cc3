/*
 * Subscribes to Asterisk events per company over the websocket at AsteriskWebSocketUrl and keeps
 * its own list of subscribed companies. Subscribe sends a SubscribeWithCompany message naming the
 * companies and event type names. It registers the callback through the base class and then
 * records the companies. Unsubscribe sends UnSubscribeWithCompany and drops those companies from
 * the list.
 */
using AsteriskService.Services.DTO.Events;
using Authentication;
using Communicator.Light.Client.Bases.WebSocket;
using Communicator.Light.Client.Bases.WebSockets;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Interfaces.WebSockets;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Communicator.Light.Client.WebSockets
{
    public class AsteriskWebsocket : BaseWebsocketClient<AsteriskEvent>, IAsteriskWebsocket
    {
        private readonly List<int> subscribedCompanies = new List<int>();

        public AsteriskWebsocket(ITokenManager tokenManager, IConfiguration configuration, IAuthenticationClient authenticationClient)
            : base(tokenManager, configuration["AsteriskWebSocketUrl"], authenticationClient)
        {
        }

        /// <summary>
        /// Exposes the live list itself rather than a copy, so callers see every later change.
        /// </summary>
        public List<int> SubscribedCompanies => subscribedCompanies;

        /// <summary>
        /// Events are sent by Type.Name, the same short names AsteriskEventConverter matches on. A
        /// null events array sends a null Events list, and a null companies array throws in ToList.
        /// </summary>
        public void Subscribe(int[] companies, Type[] events, Action<AsteriskEvent> callback)
        {
            var message = new SocketMessage
            {
                Function = "SubscribeWithCompany",
                Parameters = new AsteriskServiceParameter
                {
                    Companies = companies.ToList(),
                    Events = events?.Select(ev => ev.Name).ToList()
                }
            };

            SubscribeToService(message, callback);
            // Companies are appended without a duplicate check, so subscribing company 5 twice
            // lists it twice.
            subscribedCompanies.AddRange(companies);
        }

        public void Unsubscribe(int[] companies)
        {
            var message = new SocketMessage
            {
                Function = "UnSubscribeWithCompany",
                Parameters = new AsteriskServiceParameter
                {
                    Companies = companies.ToList()
                }
            };

            UnsubscribeToService(message);
            // RemoveAll drops every copy, so one Unsubscribe of 5 clears both entries in the
            // example above.
            subscribedCompanies.RemoveAll(x => companies.Contains(x));
        }
    }
}
