namespace jalvoTra
{
    /// <summary>
    /// Statistics dateform
    /// </summary>
    public enum StatisticDateForm
    {
        /// <summary>
        /// Today
        /// </summary>
        Today = 1,
        /// <summary>
        /// Yesterday
        /// </summary>
        Yesterday = 2,
        /// <summary>
        /// This month
        /// </summary>
        ThisMonth = 3,
        /// <summary>
        /// Last month
        /// </summary>
        LastMonth = 4,
        /// <summary>
        /// Month to date
        /// </summary>
        MonthToDate = 5,
        /// <summary>
        /// Year to date
        /// </summary>
        YearToDate = 6,

        /// <summary>
        /// Today +3 Months
        /// </summary>
        TodayPlus3Months = 7,

        /// <summary>
        /// Tomorrow
        /// </summary>
        Tomorrow = 8
    }
}
