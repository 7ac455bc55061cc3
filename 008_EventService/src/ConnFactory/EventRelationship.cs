/*
 * Consumer or producer role; ChannelFactory keeps a separate connection for each role.
 */
namespace EventService.ConnFactory
{
    public enum EventRelationship
    {
        Consumer,
        Producer
    }
}
