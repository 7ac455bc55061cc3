/*
 * Serializable usage categories with explicit values from 0 to 8, where Recurring is zero and so
 * the default for an unset UsageType.
 */
using System;

namespace CashReseller.Contracts.Enums
{
    [Serializable]
    public enum UsageType
    {
        Recurring = 0,
        Data = 1,
        Voice = 2,
        Text = 3,
        Other = 4,
        OneTime = 5,
        Discount = 6,
        Premium = 7,
        Recurring_Discount = 8 // Recurring Discount
    }
}
