/*
 * Base event shape of company id, group, event type and timestamp, all virtual so derived types
 * can override them.
 */
using System;

namespace SelnoNex.Contracts.DTOs
{
    public class EventDTO
    {
        public virtual int CompanyId { get; set; }
        public virtual string Group { get; set; }
        public virtual string EventType { get; set; }
        public virtual DateTime Timestamp { get; set; }
    }
}
