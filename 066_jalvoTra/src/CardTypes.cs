namespace jalvoTra
{
    /// <summary>
    /// Card types
    /// </summary>
    public enum CardTypes
    {
        /// <summary>
        /// Dual card
        /// </summary>
        DualCard,
        /// <summary>
        /// Data card 1
        /// </summary>
        DataCard1,
        /// <summary>
        /// Data card 2
        /// </summary>
        DataCard2,
        /// <summary>
        /// Data card 3
        /// </summary>
        DataCard3
    }
}
