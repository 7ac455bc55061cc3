namespace jalvano
{
    /// <summary>
    /// The kind of a line of an economic report layout (its Type column): a heading, the accounts
    /// of a range, or a total of earlier lines.
    /// </summary>
    public enum ReportTypeID
    {
        HEADING = 1,
        DATA = 2,
        TOTAL = 3
    }
}
