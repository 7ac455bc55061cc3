/*
 * Contract for turning an event into bytes for the broker and back.
 */
namespace EventService.Channels
{
    public interface IEventSerializer<T>
    {
        byte[] Serialize(T ev);
        T Deserialize(byte[] bytes);
    }
}
