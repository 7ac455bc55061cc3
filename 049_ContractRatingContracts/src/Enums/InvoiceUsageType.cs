namespace ContractRating.Contracts.Enums
{
    /// <summary>
    /// Kind of invoice line; used by ServiceFeeLineDTO.Type.
    /// </summary>
    public enum InvoiceUsageType
    {
        USAGE,
        SUBSCRIPTION,
        CONTRACT,
        SOFTWARE_LICENSES
    }
}
