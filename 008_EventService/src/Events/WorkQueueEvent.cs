/*
 * Base for events sent to one shared queue, where each is delivered to one consumer.
 */
namespace EventService.Events
{
    public abstract class WorkQueueEvent : Event
    {
        internal override EventPattern EventPattern => EventPattern.WorkQueue;
    }
}
