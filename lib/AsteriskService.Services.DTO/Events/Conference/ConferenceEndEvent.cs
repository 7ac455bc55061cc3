/*
 * Adds nothing to AsteriskEvent; only the derived type sets this event apart.
 */
namespace AsteriskService.Services.DTO.Events.Conference
{
    public class ConferenceEndEvent : AsteriskEvent
    {
    }
}
