/*
 * Overdraft kinds; after COMBINED = 3, Overdraft is 4, OverdraftHeavyVehicles 5, OverdraftTaxies 6
 * and RoadWorks 7.
 */
namespace ContractRating.Contracts.Enums
{
    public enum OverdraftType
    {
        USAGE = 0,
        RESELLER = 1,
        CONTRACT = 2,
        COMBINED = 3,
        Overdraft,
        OverdraftHeavyVehicles,
        OverdraftTaxies,
        RoadWorks,
    }
}
