/*
 * No values are given, so UNKNOWN is 0 and the default, and Lorvano is 1.
 */
namespace CashReseller.Contracts.Enums
{
    public enum ResllerOperator
    {
        UNKNOWN,
        Lorvano
    }
}
