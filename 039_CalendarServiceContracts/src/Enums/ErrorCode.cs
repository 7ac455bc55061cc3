namespace CalendarService.Contracts.Enums
{
    public enum ErrorCode
    {
        /// <summary>
        /// Operation not permitted.
        /// </summary>
        FORBIDDEN = -1,
        /// <summary>
        /// Zero is the default of an unset int, so an uninitialised code reads as unknown error.
        /// </summary>
        UNKOWN_ERROR =              0,	
        /// <summary>
        /// Codes 1 to 5 report a missing record of each entity kind.
        /// </summary>
        CALENDAR_NOT_FOUND =        1,

        CALENDARCOMPANY_NOT_FOUND = 2,

        CALENDAREVENT_NOT_FOUND = 3,

        CALENDAREMAIL_NOT_FOUND = 4,

        CALENDARSYNCLOG_NOT_FOUND = 5,

        /// <summary>
        /// Codes 6 to 20 report input checks on create and edit of calendars, calendar companies
        /// and calendar e-mails.
        /// </summary>
        CALENDAR_EXTENSION_INVALID =6,
        CALENDAR_NAME_REQUIRED = 7,
        CALENDAR_TYPE_REQUIRED =8,
        CALENDARCOMPANY_ALREADY_EXISTS = 9,
        CALENDARCOMPANY_COMPANYID_NOTSET = 10,
        CALENDARCOMPANY_WLOPERATORID_NOTSET = 11,
        CALENDARCOMPANY_CALENDARTYPE_NOTSET = 12,
        CALENDAREMAIL_EMPLOYEEID_NOTSET = 13,
        CALENDAREMAIL_COMPANY_NOTSET =14,
        CALENDAREMAIL_EMAILADDRESS_NOTSET =15,
        CALENDAREMAIL_ALREADY_EXISTS=16,
        CALENDAR_EXTENSION_CAN_BE_USED_ONCE_PER_COMPANY=17,
        CALENDAREMAIL_TYPE_INVALID = 18,
        CALENDAREMAIL_TYPEID_NOTSET = 19,
        /// <summary>
        /// For the EMPLOYEE e-mail type, TypeId must equal the employee id.
        /// </summary>
        CALENDAREMAIL_EMPLOYEETYPE_TYPEID_AND_EMPLOYEEID_NOT_SAME = 20,
        /// <summary>
        /// Calender type not supported by Email Service for email format checking.
        /// </summary>
        VALIDATECALENDAR_CALENDARTYPE_NOT_SUPPORTED = 21,
        /// <summary>
        /// Email and tenant ID are required to check the format for values for calendar type office365.
        /// </summary>
        VALIDATECALENDAR_CALENDARTYPE_OFFICE365_REQUIRES_EMAIL_TENANTID = 22,
        /// <summary>
        /// Exchange validation requires URL, login and password values to validat format.
        /// </summary>
        VALIDATECALENDAR_CALENDARTYPE_EXCHANGE_REQUIRES_URL_EMAIL_PASSWORD = 23,
        /// <summary>
        /// Calendar company was not found. Ensure a calendar company exist for the selected calendar type.
        /// </summary>
        VALIDATECALENDAR_CALENDARCOMPANY_WAS_NOT_FOUND = 24,
        /// <summary>
        /// Validtion failed due to the format of the other calendar setting values.
        /// </summary>
        VALIDATECALENDAR_VALIDATIONFAILED = 25,
        /// <summary>
        ///Email is required for email validitation.
        /// </summary>
        VALIDATECALENDAR_EMAIL_IS_REQUIRED = 26,

        /// <summary>
        /// Codes from 21 on belong to calendar validation, each prefixed VALIDATECALENDAR. The
        /// values are part of the contract, so new codes need new numbers instead of reusing old
        /// ones.
        /// </summary>
        VALIDATECALENDAR_EMPLOYEE_NOT_FOUND = 27,
    }
}
