namespace SMSGateway.Contracts.EndPoints
{
    /// <summary>
    /// Holder for the routes of the white-label quota endpoints. The clients write their routes out themselves and take nothing from here.
    /// </summary>
    public static class WhitelabelQuotaEndPoints
    {
    }
}
