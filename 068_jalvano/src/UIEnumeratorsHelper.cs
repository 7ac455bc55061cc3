/*
 * Enumerations for destination regions, marketing target groups and marketing tabs; only
 * MarketingTab uses implicit values from 0.
 */
namespace jalvano
{
    public enum DestinationType
    {   Domestic = 1,
        EU = 2,
        World = 3
    }
    public enum TargetGroup
    {
        OnlyNewLeads = 1,
        Both = 2,
        OnlyOldCustomer = 3
    }

    public enum MarketingTab
    {
        TradeCode,
        ServiceOperator,
        Campaigns,
        All
    }
}
