namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// The state of an order a mobile can be invoiced on.
    /// </summary>
    public enum OrderStatus
    {
        Created,
        Approved,
        Active,
        Closed
    }
}
