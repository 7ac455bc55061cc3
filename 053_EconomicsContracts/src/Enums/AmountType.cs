/*
 * Lists the kinds STK, MIN and MB with fixed values 0 to 2.
 */
namespace Economics.Contracts.Enums
{
    public enum AmountType
    {
        STK = 0,
        MIN = 1,
        MB = 2,

    }
}
