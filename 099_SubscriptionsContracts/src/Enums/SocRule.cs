namespace Subscriptions.Enums
{
    /// <summary>
    /// What a subscription's service code rule does. No caller names a value, so none are
    /// declared; values come from the service as numbers.
    /// </summary>
    public enum SocRule
    {
    }
}
