/*
 * Contract for fetching a company's calendar data and validating calendar access. The optional
 * validation arguments default to null.
 */
using CalendarService.Contracts.DTOs;
using CalendarService.Contracts.Enums;
using CommonDTO;

namespace ApiClients.CalendarAPI
{
    public interface ICalendarClient
    {
        Task<ResponseDTO<CalendarCompanyDTO>> GetCalendarCompany(int companyId);
        Task<ResponseDTO> ValidateCalendar(CalendarType calendarType, string userEmail, string? url = null, string? username = null, string? password = null, string? tenantId = null);

    }
}
