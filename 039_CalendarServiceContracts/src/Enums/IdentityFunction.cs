/*
 * Assigns a fixed numeric code to each calendar-service operation, grouped by resource, with Get,
 * Create, Edit, Delete and History variants and Other or Company counterparts. Codes are explicit,
 * so reordering members changes no value, but the numbers do not follow declaration order.
 */
namespace CalendarService.Contracts.Enums
{
    public enum IdentityFunction
    {
        /// <summary>
        /// Casting an int that is not listed, such as 10321, yields an unnamed value rather than an
        /// error.
        /// </summary>
        CalendarService_Calendar_Get = 10305,
        CalendarService_Calendar_Get_Other = 10306,
        CalendarService_Calendar_Create = 10307,
        CalendarService_Calendar_Create_Other = 10308,
        CalendarService_Calendar_Edit = 10309,
        CalendarService_Calendar_Edit_Other = 10310,
        CalendarService_Calendar_Delete = 10311,
        CalendarService_Calendar_Delete_Other = 10312,
        /// <summary>
        /// History codes 10343 to 10346 sit here and under CalendarCompany though they are higher
        /// than the event codes 10341 and 10342.
        /// </summary>
        CalendarService_Calendar_History = 10343,
        CalendarService_Calendar_History_Other = 10344,

        CalendarService_CalendarCompany_Get = 10313,
        CalendarService_CalendarCompany_Get_Other = 10314,
        CalendarService_CalendarCompany_Create = 10315,
        CalendarService_CalendarCompany_Create_Other = 10316,
        CalendarService_CalendarCompany_Edit = 10317,
        CalendarService_CalendarCompany_Edit_Other = 10318,
        CalendarService_CalendarCompany_Delete = 10319,
        CalendarService_CalendarCompany_Delete_Other = 10320,
        CalendarService_CalendarCompany_History=10345,
        CalendarService_CalendarCompany_History_Other=10346,

        CalendarService_CalendarEmail_Get = 10323,
        /// <summary>
        /// Company variants take 10337 to 10340, interleaved with the lower Get, Create, Edit and
        /// Delete codes of this group.
        /// </summary>
        CalendarService_CalendarEmail_Get_Company=10337,
        CalendarService_CalendarEmail_Get_Other = 10324,
        CalendarService_CalendarEmail_Create = 10325,
        CalendarService_CalendarEmail_Create_Company=10338,
        CalendarService_CalendarEmail_Create_Other = 10326,
        CalendarService_CalendarEmail_Edit = 10327,
        CalendarService_CalendarEmail_Edit_Company=10339,
        CalendarService_CalendarEmail_Edit_Other = 10328,
        CalendarService_CalendarEmail_Delete = 10329,
        CalendarService_CalendarEmail_Delete_Company=10340,
        CalendarService_CalendarEmail_Delete_Other = 10330,

        CalendarService_CalendarEvent_Get = 10341,
        CalendarService_CalendarEvent_Get_Other = 10342,

        CalendarService_CalendarSyncLog_Get = 10335,
        CalendarService_CalendarSyncLog_Get_Other = 10336,

        CalendarService_ValidateCalendar_Get=10386,
        /// <summary>
        /// Company is 10388, one above Other at 10387, the reverse of declaration order.
        /// </summary>
        CalendarService_ValidateCalendar_Get_Company=10388,
        CalendarService_ValidateCalendar_Get_Other=10387
    }
}
