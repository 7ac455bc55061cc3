namespace jalvano
{
    /// <summary>
    /// The calendar a company's calendar setup connects to, by the number the setup keeps (the
    /// same numbers as CalendarService's CalendarType).
    /// </summary>
    public enum CalenderType
    {
        GoogleAPI_V3 = 1,
        ExchangeAPI = 2,
        Office365 = 5
    }
}
