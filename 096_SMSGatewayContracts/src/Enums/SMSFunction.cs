/*
 * Send function IDs with explicit, non-contiguous values 54, 55 and 91.
 */
namespace SMSGateway.Contracts.Enums
{
    public enum SMSFunction
    {
        SendForCompany = 54,
        SendForEmployee = 55,

        SendForAll = 91
    }
}
