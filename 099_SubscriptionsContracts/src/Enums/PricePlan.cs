namespace Subscriptions.Enums
{
    /// <summary>
    /// Price plan of a subscription or of a service code rule. No caller names a value, so none
    /// are declared; values come from the service as numbers.
    /// </summary>
    public enum PricePlan
    {
    }
}
