namespace AsteriskService.Services.DTO.Events
{
    /// <summary>
    /// Registration change of one phone extension.
    /// </summary>
    public class PeerStateEvent : AsteriskEvent
    {
        public string Extension { get; set; }

        public string IpAddress { get; set; }

        public PeerState State { get; set; }
    }
}
