namespace Economic.ThirdPartyModels.Enums
{
    /// <summary>
    /// There is no zero member, so default(OrderStatus) is not a named status.
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>
        /// The document will not be included in the accounting.
        /// </summary>
        DRAFT = 1,
        /// <summary>
        /// The document will be included in the accounting. This action cannot be undone.
        /// </summary>
        SENT = 2
    }
}
