/*
 * Opens the lead module's dialogs. Each Show method builds a new dialog view model, gives it the
 * injected services it needs, and returns whatever that view model's Show returns. The four
 * history dialogs and the appointment dialog are awaited, while the status, consultant, reschedule
 * and cancel dialogs return their result synchronously. Nothing is kept between calls except the
 * injected services, so every call starts with a fresh view model.
 */
using System;
using System.Threading.Tasks;
using Leads.Interfaces;
using Leads.Presentation;
using ApiClients.LeadAPI.Interfaces;
using Leads.Enums;
using Leads.Interfaces.Services;
using Leads.Models;
using Leads.ViewModels.Dialogs;
using Caliburn.Micro;
using WpfControls.Controls;
using LeadSystem.Contracts.DTOs;
using WPFDialogs.Interfaces;
using WPFDialogs.DialogResults;
using Telerik.Windows.Controls;
using EmployeeService.Contracts.DTOs;
using System.Collections.Generic;
using Authentication;

namespace Leads
{
    public class LeadDialog: ILeadDialog
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards; each dialog gets just the services
        /// its view model's constructor takes.
        /// </summary>
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;
        private readonly ICampaignService campaignService;
        private readonly IFieldService fieldService;
        private readonly ILeadService leadService;
        private readonly ILeadFieldService leadFieldService;

        private readonly IEventAggregator eventAggregator;
        private readonly ITokenManager tokenManager;
        private readonly IAppointmentClient appointmentClient;

        public LeadDialog(IWindowManager windowManager, IDialogHandler dialogHandler, ICampaignService campaignService, IFieldService fieldService,

            ILeadService leadService, ILeadFieldService leadFieldService,
            IEventAggregator eventAggregator, ITokenManager tokenManager, IAppointmentClient appointmentClient)
        {
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;
            this.campaignService = campaignService;
            this.fieldService = fieldService;
            this.leadService = leadService;
            this.leadFieldService = leadFieldService;
            this.eventAggregator = eventAggregator;
            this.tokenManager = tokenManager;
            this.appointmentClient = appointmentClient;
        }

        /// <summary>
        /// The history dialogs share one pattern: the view model is built with the window manager,
        /// the service for that entity and the dialog handler, then Show is awaited with the
        /// entity, the theme and a null third argument.
        /// </summary>
        public async Task<DialogResult> ShowCampaignHistoryDialog(Campaign campaign, Theme telerikTheme)
        {
            var dialog = new CampaignHistoryViewModel(this.windowManager, this.campaignService, this.dialogHandler);
            return await dialog.Show(campaign, telerikTheme, null);
        }

        public async Task<DialogResult> ShowFieldHistoryDialog(Field field, Theme telerikTheme)
        {
            var dialog = new FieldHistoryViewModel(this.windowManager, this.fieldService, this.dialogHandler);
            return await dialog.Show(field, telerikTheme, null);
        }

        public async Task<DialogResult> ShowLeadHistoryDialog(Lead lead, Theme telerikTheme)
        {
            var dialog = new LeadHistoryViewModel(windowManager, leadService, dialogHandler);
            return await dialog.Show(lead, telerikTheme, null);
        }

        /// <summary>
        /// Differs from the other history dialogs only in passing the operator id to Show, between
        /// the lead field and the theme.
        /// </summary>
        public async Task<DialogResult> ShowLeadFieldHistoryDialog(LeadField leadField, int wlOperatorId, Theme telerikTheme)
        {
            var dialog = new LeadFieldHistoryViewModel(windowManager, leadFieldService, dialogHandler);
            return await dialog.Show(leadField, wlOperatorId, telerikTheme, null);
        }
        /// <summary>
        /// The detail dialogs take the event aggregator instead of an entity service; the titel
        /// argument is passed on as-is as the last Show argument.
        /// </summary>
        public DialogResult<AppointmentStatus> ShowAppointmentStatusDetailDialog(AppointmentStatus value, Theme TelerikTheme, string titel)
        {
            var dialog = new AppointmentStatusDetailViewModel(this.eventAggregator, windowManager);
            return dialog.Show(value, TelerikTheme, titel);
        }

        /// <summary>
        /// The employees list is passed straight through to Show together with the consultant being
        /// edited.
        /// </summary>
        public DialogResult<Consultant> ShowConsultantDetailDialog(Consultant newValue, List<EmployeeSimpleDTO> employees, Theme telerikTheme, string title)
        {
            var dialog = new ConsultantDetailViewModel(this.eventAggregator, windowManager);
            return dialog.Show(newValue, employees, telerikTheme, title);
        }

        /// <summary>
        /// Only this dialog receives the token manager, appointment client and lead service
        /// together, and its result carries the chosen AppointmentDialogAction.
        /// </summary>
        public async Task<DialogResult<AppointmentDialogAction>> ShowAppointmentDialog(AppointmentDetailDTO detail, CustomAppointment appointment, Theme telerikTheme, string title)
        {
            var dialog = new AppointmentDialogViewModel(this.eventAggregator, windowManager, tokenManager, appointmentClient, leadService);
            return await dialog.Show(detail, appointment, telerikTheme, title);
        }

        /// <summary>
        /// Start and end times are forwarded unchanged to the reschedule view model.
        /// </summary>
        public DialogResult<AppointmentReschedule> ShowAppointmentRescheduleDialog(DateTime startTime, DateTime endTime, Theme telerikTheme, string title)
        {
            var dialog = new AppointmentRescheduleDialogViewModel(this.eventAggregator, windowManager);
            return dialog.Show(startTime, endTime, telerikTheme, title);
        }

        public DialogResult<string> ShowAppointmentCancelDialog(Theme telerikTheme, string title)
        {
            var dialog = new AppointmentCancelDialogViewModel(this.eventAggregator, windowManager);
            return dialog.Show(telerikTheme, title);
        }
    }
}
