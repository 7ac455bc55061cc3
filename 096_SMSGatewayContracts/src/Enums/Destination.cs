/*
 * Defines three destination groups with explicit values 1 to 3.
 */
namespace SMSGateway.Contracts.Enums
{
    public enum Destination
    {
        Domestic = 1,
        EU = 2,
        World = 3
    }
}
