namespace TaldeFen.Enums
{
    /// <summary>
    /// Kind of billing data in an import batch; sent to the service as its number. Callers name
    /// the sales kind both SALE and Sales, so Sales is the same value.
    /// </summary>
    public enum BillingType
    {
        CDR,
        SALE,
        Sales = SALE
    }
}
