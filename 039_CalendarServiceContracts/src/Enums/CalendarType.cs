/*
 * Names the supported calendar kinds; NoCalendar is zero, so it is the default.
 */
namespace CalendarService.Contracts.Enums
{
    public enum CalendarType
    {
        NoCalendar =0,
        Google = 1, 
        Exchange2010=2,
        Exchange2007=3,
        CustomCalendar=4,
        Office365Calendar=5,
    }

}
