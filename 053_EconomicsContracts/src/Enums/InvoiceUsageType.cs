/*
 * Splits lines into USAGE (0, the default) and SUBSCRIPTION (1).
 */
namespace Economics.Contracts.Enums
{
    public enum InvoiceUsageType
    {
        USAGE = 0,
        SUBSCRIPTION = 1,
    }
}
