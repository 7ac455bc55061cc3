namespace Subscriptions.Enums
{
    /// <summary>
    /// Kind of a subscription's service code rule. No caller names a value, so none are declared;
    /// values come from the service as numbers.
    /// </summary>
    public enum SocRuleType
    {
    }
}
