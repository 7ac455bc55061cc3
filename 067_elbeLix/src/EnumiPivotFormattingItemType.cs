namespace elbeLix
{
    /// <summary>
    /// How iPivotFormattingItem.FormatData shows a value. Stored by number in saved pivot
    /// settings.
    /// </summary>
    public enum EnumiPivotFormattingItemType
    {
        None = 0,
        Megabyte = 1,
        Percentage = 2,
        TimeFormatting = 3,
        Stk = 4
    }
}
