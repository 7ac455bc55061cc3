// Stand-in for the Asterisk event handler library: takes the events of the PBX event stream, keeps
// the states they report and passes each one to the callbacks subscribed to its type.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using AsteriskService.Services.DTO.Events;

namespace AsteriskEventsHandler
{
    /// <summary>
    /// Receives the events of one company's event stream (<see cref="TakeEvents"/> is the socket's
    /// callback). Events that arrive before <see cref="CompleteStateEndEvent"/> are the current state:
    /// they are kept in <see cref="InitialEvents"/> and, when the end marker comes,
    /// <see cref="InitializeBulkStates"/> is called once. Later events go to the subscribers of their
    /// type. Either way the peer, pause, DND and switch box states are kept up to date.
    /// </summary>
    public class AsteriskEventHandler : IDisposable
    {
        private readonly object gate = new object();
        private readonly Dictionary<Type, List<Delegate>> subscribers = new Dictionary<Type, List<Delegate>>();
        private readonly List<AsteriskEvent> initialEvents = new List<AsteriskEvent>();
        private bool initialStateComplete;
        private bool disposed;

        /// <summary>Last peer state by extension.</summary>
        public ConcurrentDictionary<string, PeerStateEvent> PeerStates { get; } = new ConcurrentDictionary<string, PeerStateEvent>();

        /// <summary>Paused extensions, with the time the pause was reported.</summary>
        public ConcurrentDictionary<string, DateTime> PausedExtensions { get; } = new ConcurrentDictionary<string, DateTime>();

        /// <summary>Extensions in do-not-disturb, with the time it was reported.</summary>
        public ConcurrentDictionary<string, DateTime> DndExtensions { get; } = new ConcurrentDictionary<string, DateTime>();

        /// <summary>Active leg of each switch box, by the switch box's extension.</summary>
        public ConcurrentDictionary<string, double> SwitchBoxLegs { get; } = new ConcurrentDictionary<string, double>();

        /// <summary>Called once, when the stream has sent the whole current state.</summary>
        public Action InitializeBulkStates { get; set; }

        /// <summary>The events that made up the current state when the stream started.</summary>
        public IReadOnlyList<AsteriskEvent> InitialEvents
        {
            get { lock (gate) return initialEvents.ToArray(); }
        }

        public void SubscribeToEvent<T>(Action<T> callback) where T : AsteriskEvent
        {
            if (callback == null) throw new ArgumentNullException(nameof(callback));
            lock (gate)
            {
                if (!subscribers.TryGetValue(typeof(T), out var list))
                    subscribers[typeof(T)] = list = new List<Delegate>();
                list.Add(callback);
            }
        }

        /// <summary>The event stream's callback: records the event and passes it on.</summary>
        public void TakeEvents(AsteriskEvent asteriskEvent)
        {
            if (asteriskEvent == null) return;
            Delegate[] callbacks;
            Action bulk = null;
            lock (gate)
            {
                if (disposed) return;
                Track(asteriskEvent);
                // Live events, and the markers that start and end the current state, go to the
                // subscribers; the events of the current state itself are kept for InitialEvents.
                bool live = initialStateComplete;
                if (asteriskEvent is ClearStateEvent)
                {
                    initialEvents.Clear();
                    initialStateComplete = false;
                }
                else if (asteriskEvent is CompleteStateEndEvent)
                {
                    if (!initialStateComplete) bulk = InitializeBulkStates;
                    initialStateComplete = true;
                }
                else if (!initialStateComplete)
                {
                    initialEvents.Add(asteriskEvent);
                }
                callbacks = live || asteriskEvent is ClearStateEvent || asteriskEvent is CompleteStateEndEvent
                    ? Subscribers(asteriskEvent.GetType())
                    : new Delegate[0];
            }
            bulk?.Invoke();
            foreach (var callback in callbacks)
                callback.DynamicInvoke(asteriskEvent);
        }

        private Delegate[] Subscribers(Type type)
        {
            return subscribers.TryGetValue(type, out var list) ? list.ToArray() : new Delegate[0];
        }

        private void Track(AsteriskEvent e)
        {
            string extension = Attribute(e, "Extension");
            switch (e)
            {
                case PeerStateEvent peer when !string.IsNullOrEmpty(peer.Extension):
                    PeerStates[peer.Extension] = peer;
                    break;
                case PauseOnEvent _ when extension != null:
                    PausedExtensions[extension] = DateTime.Now;
                    break;
                case PauseOffEvent _ when extension != null:
                    PausedExtensions.TryRemove(extension, out _);
                    break;
                case DNDOnEvent _ when extension != null:
                    DndExtensions[extension] = DateTime.Now;
                    break;
                case DNDOffEvent _ when extension != null:
                    DndExtensions.TryRemove(extension, out _);
                    break;
                case SwitchBoxEvent _ when extension != null:
                    if (double.TryParse(Attribute(e, "Leg") ?? Attribute(e, "State"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var leg))
                        SwitchBoxLegs[extension] = leg;
                    break;
                case ClearStateEvent _:
                    PeerStates.Clear();
                    PausedExtensions.Clear();
                    DndExtensions.Clear();
                    SwitchBoxLegs.Clear();
                    break;
            }
        }

        private static string Attribute(AsteriskEvent e, string name)
        {
            return e.Attributes != null && e.Attributes.TryGetValue(name, out var value) ? value : null;
        }

        public void Dispose()
        {
            lock (gate)
            {
                disposed = true;
                subscribers.Clear();
                initialEvents.Clear();
                InitializeBulkStates = null;
            }
        }
    }
}
