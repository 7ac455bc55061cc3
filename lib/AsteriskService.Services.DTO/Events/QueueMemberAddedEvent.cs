namespace AsteriskService.Services.DTO.Events
{
    /// <summary>
    /// A member was added to a queue; Penalty orders the members.
    /// </summary>
    public class QueueMemberAddedEvent : AsteriskEvent
    {
        public string Queue { get; set; }

        public string Member { get; set; }

        public int Penalty { get; set; }
    }
}
