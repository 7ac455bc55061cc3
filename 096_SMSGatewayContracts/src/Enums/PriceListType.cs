/*
 * Price list kinds with one member at value 1, so a default 0 matches no member.
 */
namespace SMSGateway.Contracts.Enums
{
    public enum PriceListType
    {
        SMSGatewayPriceList = 1
    }
}
