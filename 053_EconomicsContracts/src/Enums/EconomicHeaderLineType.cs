/*
 * Tells whether a header line is an Invoice (0) or an Order (1).
 */
namespace Economics.Contracts.Enums
{
    public enum EconomicHeaderLineType
    {
        Invoice = 0,
        Order = 1
    }
}
