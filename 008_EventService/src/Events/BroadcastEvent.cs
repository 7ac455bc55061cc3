/*
 * Base for events sent through a fanout exchange to every bound queue.
 */
namespace EventService.Events
{
    public abstract class BroadcastEvent : Event
    {
        internal override EventPattern EventPattern => EventPattern.Broadcast;
    }
}
