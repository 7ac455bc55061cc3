/*
 * Shared base that gives every event a CompanyId and a Type equal to its runtime class name, e.g.
 * "DNDOnEvent".
 */
using EventService.Events;

namespace PhoneStateAsteriskService.Contracts.Events
{
    public abstract class AsteriskBaseEvent : BroadcastEvent
    {
        public string Type => GetType().Name;
        public int CompanyId { get; set; }
    }
}
