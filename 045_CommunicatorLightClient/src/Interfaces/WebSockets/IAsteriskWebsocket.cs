/*
 * Declares the Asterisk event socket's subscriptions: several companies per call, chosen event
 * types, one callback, and a readable list of subscribed companies.
 */
using AsteriskService.Services.DTO.Events;
using System;
using System.Collections.Generic;

namespace Communicator.Light.Client.Interfaces.WebSockets
{
    public interface IAsteriskWebsocket : IWebsocketClient<AsteriskEvent>
    {
        List<int> SubscribedCompanies { get; }

        void Subscribe(int[] companies, Type[] events, Action<AsteriskEvent> callback);

        void Unsubscribe(int[] companies);
    }
}
