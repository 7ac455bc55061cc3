/*
 * Operator ids 1 and 2; an unset value, 0, matches neither.
 */
namespace ContractRating.Contracts.Enums
{
    public enum NetworkOperator
    {
        SYSAZA = 1,
        LORVANO = 2
    }
}
