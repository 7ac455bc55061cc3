using System;

namespace IdentityService.DTO
{
    /// <summary>
    /// Request to schedule an event of a given type at ExecutionDate.
    /// </summary>
    public class CreateEventRequest
    {
        public Enums.EventType Type { get; set; }
        public DateTime ExecutionDate { get; set; }
        public bool RemoveWLUsers { get; set; }
    }
}
