/*
 * Adds nothing to AsteriskEvent; the derived type alone marks this event kind.
 */
namespace AsteriskService.Services.DTO.Events
{
    public class QueueMemberRemovedEvent : AsteriskEvent
    {
    }
}
