/*
 * Gives each formatting setting a fixed code, and the codes skip 2, 13 and 14.
 */
namespace jalvoTra
{
    /// <summary>
    /// FormattingType
    /// </summary>
    public enum FormattingType
    {
        DefaultValue = 1,
        BackgroundColor = 3,
        TextColor = 4,
        OrderBy = 5,
        BoldFont = 6,
        WordWrap = 7,
        MinTextHeight = 8,
        YearLevel = 9,
        MonthLevel = 10,
        DayLevel = 11,
        FormatString = 12,
        Width = 15,
        IsVisible = 16,
        /// <summary>
        /// This is a separate code from WordWrap, which is 7.
        /// </summary>
        WrapText = 17,
    }
}
