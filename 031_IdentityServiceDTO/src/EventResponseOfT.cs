namespace IdentityService.DTO
{
    /// <summary>
    /// Outcome of an event operation that also carries the event data on success.
    /// </summary>
    public class EventResponse<T> : EventResponse
    {
        public T Data { get; set; }

        public EventResponse(string errorMessage) : base(errorMessage)
        {
        }

        public EventResponse()
        {
        }
    }
}
