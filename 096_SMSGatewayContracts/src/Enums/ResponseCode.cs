/*
 * Response codes with explicit values 200 and 304; 0 is unnamed.
 */
namespace SMSGateway.Contracts.Enums
{
    public enum ResponseCode
    {
        OK = 200,
        InvalidReceiver = 304
    }
}
