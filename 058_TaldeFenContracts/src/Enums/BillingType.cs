namespace TaldeFen.Enums
{
    /// <summary>
    /// Kind of billing data in an import batch; sent to the service as its number.
    /// </summary>
    public enum BillingType
    {
        CDR,
        SALE
    }
}
