namespace jalvano
{
    /// <summary>
    /// The kinds of column formatting a user's settings hold (MyjalvoTraColumnFormatting.FormattingID).
    /// </summary>
    public enum Formatting
    {
        Width = 1,
        Visible = 2,
        Wrap = 3
    }
}
