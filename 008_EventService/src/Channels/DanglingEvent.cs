/*
 * Exception that carries an event delivered while no handler was subscribed.
 */
using System;
using EventService.Events;

namespace EventService.Channels
{
    class DanglingEvent<T> : Exception
    {
        public T Event { get; }
        public DanglingEvent(T ev) : base($"Event of type {typeof(T).FullName} arrived with no one to accept it.")
        {
            Event = ev;
        }
    }
}
