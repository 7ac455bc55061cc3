/*
 * Generic event that adds a typed Data payload to the base event fields.
 */
namespace SelnoNex.Contracts.DTOs
{
    public class EventDTO<T> : EventDTO
    {
        public virtual T Data { get; set; }
    }
}
