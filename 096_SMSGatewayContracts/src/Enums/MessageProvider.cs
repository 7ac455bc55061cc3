/*
 * Message providers; the only member has value 0, the enum default.
 */
namespace SMSGateway.Contracts.Enums
{
    public enum MessageProvider
    {
        LINK_MOBILITY = 0
    }
}
