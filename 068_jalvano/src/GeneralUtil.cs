namespace jalvano
{
    /// <summary>
    /// Small text checks for values read from data rows.
    /// </summary>
    public static class GeneralUtil
    {
        /// <summary>True for null, an empty text or a text of only white space.</summary>
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}
