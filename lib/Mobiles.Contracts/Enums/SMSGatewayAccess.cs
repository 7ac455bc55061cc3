namespace Mobiles.Contracts.Enums
{
    /// <summary>
    /// Whether a mobile may send through the SMS gateway.
    /// </summary>
    public enum SMSGatewayAccess
    {
        None,
        Allowed
    }
}
