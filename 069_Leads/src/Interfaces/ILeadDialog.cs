/*
 * Abstraction over the lead module's modal dialogs, each drawn with a given Telerik theme. History
 * dialogs run asynchronously and return only a plain DialogResult. Detail, reschedule and cancel
 * dialogs return synchronously with the value the user entered, while the appointment dialog is
 * awaited and yields the AppointmentDialogAction the user picked.
 */
using EmployeeService.Contracts.DTOs;
using Leads.Enums;
using Leads.Models;
using Leads.Presentation;
using LeadSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace Leads.Interfaces
{
    public interface ILeadDialog
    {
        Task<DialogResult> ShowCampaignHistoryDialog(Campaign campaign, Theme telerikTheme);
        Task<DialogResult> ShowFieldHistoryDialog(Field field, Theme telerikTheme);
        Task<DialogResult> ShowLeadHistoryDialog(Lead lead, Theme telerikTheme);
        /// <summary>
        /// Unlike the other history dialogs, this one also needs the operator id.
        /// </summary>
        Task<DialogResult> ShowLeadFieldHistoryDialog(LeadField leadField, int wlOperatorId, Theme telerikTheme);
        DialogResult<AppointmentStatus> ShowAppointmentStatusDetailDialog(AppointmentStatus value, Theme TelerikTheme,string titel);
        DialogResult<Consultant> ShowConsultantDetailDialog(Consultant newValue, List<EmployeeSimpleDTO> employees,Theme telerikTheme, string title);
        Task<DialogResult<AppointmentDialogAction>> ShowAppointmentDialog(AppointmentDetailDTO detail, CustomAppointment appointment, Theme telerikTheme, string title);
        DialogResult<AppointmentReschedule> ShowAppointmentRescheduleDialog(DateTime startTime, DateTime endTime, Theme telerikTheme, string title);
        DialogResult<string> ShowAppointmentCancelDialog(Theme telerikTheme, string title);
    }
}
