/*
 * Named date ranges numbered from 1, so a default value of 0 matches no member.
 */
namespace WpfControls.Enums
{
    /// <summary>
    /// Predefined date range options.
    /// </summary>
    public enum DateFormType
    {
        Today = 1,
        Yesterday = 2,
        ThisMonth = 3,
        LastMonth = 4,
        MonthToDate = 5,
        YearToDate = 6,
        TodayPlus3Months = 7,
        Tomorrow = 8,
    }
}
