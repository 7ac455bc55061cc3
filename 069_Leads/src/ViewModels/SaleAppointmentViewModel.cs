/*
 * Backs a sales-appointment list screen. LoadData builds a date-range query, adds optional status
 * and employee conditions that FilteringEvent messages set, and fetches the matching appointments.
 * It keeps the raw DTOs in allAppointments, and MapAppointmnets projects them into the bound
 * Appointments collection. Some row actions use only the projected CustomAppointment: calendar
 * export, map search and opening the lead. Reschedule and cancel look up the matching DTO by
 * AppointmentId, call the appointment client, then reload. ShowAppointmentDialog routes a chosen
 * dialog action to those same handlers.
 */
using ApiClients.LeadAPI;
using ApiClients.LeadAPI.Interfaces;
using Caliburn.Micro;
using CommonDTO;
using Events;
using Ical.Net;
using Ical.Net.CalendarComponents;
using Ical.Net.DataTypes;
using Ical.Net.Serialization;
using LeadSystem.Contracts.DTOs;
using LeadSystem.Contracts.Enums;
using Leads.Enums;
using Leads.Interfaces;
using Leads.Interfaces.Services;
using Leads.Models;
using Leads.Presentation;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Translations;
using WPFDialogs.DialogResults;
using DialogResult = System.Windows.Forms.DialogResult;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Interfaces;
using WpfControls.Layout;
using AppointmentStatus = LeadSystem.Contracts.Enums.AppointmentStatus;

namespace Leads.ViewModels
{
    /// <summary>
    /// Handles FilteringEvent so that grid column filters set the search criteria; the handler only
    /// stores them, and they take effect on the next LoadData call.
    /// </summary>
    public class SaleAppointmentViewModel : CommonDetailsViewModel, IHandle<FilteringEvent>
    {
        private readonly IAppointmentClient appointmentClient;
        private readonly IDialogHandler dialogHandler;
        private readonly ILeadDialog leadDialog;
        private readonly Authentication.ITokenManager tokenManager;
        private readonly ISyncService syncService;

        private CustomAppointment selectedAppointment;
        private ObservableCollection<CustomAppointment> appointments = new ObservableCollection<CustomAppointment>();
        /// <summary>
        /// Both range ends default to today, so a first load with no changes covers a single day.
        /// </summary>
        private DateTime rangeStart = DateTime.Today;
        private DateTime rangeEnd = DateTime.Today;

        /// <summary>
        /// Null means no employee condition is added to the query.
        /// </summary>
        private int? searchEmployeeId = null;

        /// <summary>
        /// Null means no status condition is added to the query.
        /// </summary>
        private AppointmentStatus? searchAppointmentStatus = null;

        /// <summary>
        /// Status values as int mapped to display names; it starts empty, and any status missing
        /// here is shown by its enum name in MapAppointmnets.
        /// </summary>
        private Dictionary<int, string> appointmentStatuses = new Dictionary<int, string>();

        /// <summary>
        /// Keeps track of all appointments has benn fetched
        /// </summary>
        private List<AppointmentDetailDTO> allAppointments = new List<AppointmentDetailDTO>();

        public SaleAppointmentViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            IAppointmentClient appointmentClient,
            IDialogHandler dialogHandler,
            ILeadDialog leadDialog,
            Authentication.ITokenManager tokenManager,
            ISyncService syncService)
            : base(configuration, eventAggregator)
        {
            this.appointmentClient = appointmentClient;
            this.dialogHandler = dialogHandler;
            this.leadDialog = leadDialog;
            this.tokenManager = tokenManager;
            this.syncService = syncService;
        }

        public ObservableCollection<CustomAppointment> Appointments
        {
            get => appointments;
            set
            {
                // Reference comparison: assigning the same collection instance raises no change
                // notification.
                if (value == appointments)
                    return;

                appointments = value;
                NotifyOfPropertyChange(() => Appointments);
            }
        }

        public CustomAppointment SelectedAppointment
        {
            get => selectedAppointment;
            set
            {
                if (selectedAppointment == value)
                    return;

                selectedAppointment = value;
                NotifyOfPropertyChange(() => SelectedAppointment);
            }
        }

        public DateTime RangeStart
        {
            get => rangeStart;
            set
            {
                if (value == rangeStart) return;
                rangeStart = value;
                NotifyOfPropertyChange(() => RangeStart);
            }
        }

        public DateTime RangeEnd
        {
            get => rangeEnd;
            set
            {
                if (value == rangeEnd) return;
                rangeEnd = value;
                NotifyOfPropertyChange(() => RangeEnd);
            }
        }

        public int? SearchEmployeeId
        {
            get => searchEmployeeId; set
            {
                if (value == searchEmployeeId) return;
                searchEmployeeId = value;
                NotifyOfPropertyChange(() => SearchEmployeeId);
            }
        }

        public AppointmentStatus? SearchAppointmentStatus
        {
            get => searchAppointmentStatus;set
            {
                if (value == searchAppointmentStatus) return;

                searchAppointmentStatus = value;
                NotifyOfPropertyChange(() => SearchAppointmentStatus);
            }
        }

        public Dictionary<int, string> AppointmentStatuses { get => appointmentStatuses; set 
            {
                if (value == appointmentStatuses) return;
                appointmentStatuses = value;
                NotifyOfPropertyChange(() => AppointmentStatuses);
            }
        }

        /// <summary>
        /// True only when the current token's function list contains this exact code; the list is
        /// read on every get and no change notification is raised for it.
        /// </summary>
        public bool CanReschedule
        {
            get
            {
                return tokenManager.AuthTokenFunctions.Any(x => x == 10836);
            }
        }

        /// <summary>
        /// Same check as CanReschedule, against a different function code.
        /// </summary>
        public bool CanCancel
        {
            get
            {
                return tokenManager.AuthTokenFunctions.Any(x => x == 10837);
            }
        }

        /// <summary>
        /// Same check again, against the code that allows syncing.
        /// </summary>
        public bool CanSync
        {
            get
            {
                return tokenManager.AuthTokenFunctions.Any(x => x == 10959);
            }
        }

        /// <summary>
        /// Rebuilds the query from the current range and search criteria, replaces allAppointments
        /// and refreshes the bound list. On a failed response it shows the errors and leaves the
        /// previous data in place. The finally block clears the busy indicator whether the call
        /// succeeds, fails or throws.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;

                var filter = new LeadFilter()
                {
                    Filters = new System.Collections.Generic.List<LeadFilterValue>()
                    {
                        new LeadFilterValue()
                        {
                            // The lower bound is midnight of RangeStart and the upper bound is
                            // 23:59:59 of RangeEnd, both formatted in invariant culture with no
                            // offset. With both ends on day D, the query is StartTime >= D
                            // T00:00:00 and EndTime <= D T23:59:59. An appointment must meet both
                            // bounds, so one that ends after the range is left out.
                            Field = nameof(AppointmentDetailDTO.StartTime),
                            Operator = "gte",
                            Value = rangeStart.ToString("yyyy-MM-ddT00:00:00", CultureInfo.InvariantCulture)
                        },
                        new LeadFilterValue()
                        {
                            Field = nameof(AppointmentDetailDTO.EndTime),
                            Operator = "lte",
                            Value = rangeEnd.ToString("yyyy-MM-ddT23:59:59", CultureInfo.InvariantCulture)
                        }
                    },
                    Logic = "and"
                };

                // Status is sent as its integer value with "eq"; this and the employee condition
                // are combined with the date bounds through the "and" logic.
                if (SearchAppointmentStatus != null)
                {
                    filter.Filters.Add(new LeadFilterValue()
                    {
                        Field = nameof(AppointmentDetailDTO.Status),
                        Operator = "eq",
                        Value = (int)SearchAppointmentStatus.Value
                    });
                }

                if (SearchEmployeeId != null)
                {
                    filter.Filters.Add(new LeadFilterValue()
                    {
                        Field = nameof(AppointmentDetailDTO.EmployeeId),
                        Operator = "eq",
                        Value = SearchEmployeeId.Value
                    });
                }

                var response = await appointmentClient.GetAppointments(WloperatorId, ExternalType.FOCUS_TM, filter);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Appointments"), response.Errors);
                    return;
                }

                // Replaced only on success. The reschedule, cancel and dialog handlers look up
                // DTOs here by Id, so this list has to match what Appointments shows.
                allAppointments = response.Data;
                MapAppointmnets();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        /// <summary>
        /// Clears and refills the existing Appointments instance rather than assigning a new one,
        /// so the bound view gets item changes instead of a property change.
        /// </summary>
        private void MapAppointmnets()
        {
            Appointments.Clear();
            foreach (var apt in allAppointments)
            {

                // The address is built as street name, space, house number, then the letter with
                // no space, floor followed by a period, door, and finally ", zip city". For
                // example, street S, number 4, letter A, floor 2, no door, zip Z and city C give
                // "S 4A 2., Z C".
                string location = apt.StreetName + " " + apt.HouseNumber;

                if (!string.IsNullOrEmpty(apt.Letter))
                {
                    location += apt.Letter;
                }

                if (!string.IsNullOrEmpty(apt.Floor))
                {
                    location += " " + apt.Floor + ".";
                }

                if (!string.IsNullOrEmpty(apt.Door))
                {
                    location += " " + apt.Door;
                }

                location += ", " + apt.ZipCode + " " + apt.City;

                // Falls back to the enum's name when no display name is registered for the status
                // value.
                string statusName = apt.Status.ToString();
                if (AppointmentStatuses.ContainsKey((int)apt.Status))
                {
                    statusName = AppointmentStatuses[(int)apt.Status];
                }


                // ToLocalTime treats values of Unspecified kind as UTC, so the shown times are the
                // DTO times shifted to the machine's zone.
                Appointments.Add(new CustomAppointment()
                {

                    AppointmentId = apt.Id,
                    LeadId = apt.LeadId,
                    Subject = apt.CompanyName,
                    Employee = apt.EmployeeName,
                    Url = apt.WebSite,
                    Location = location,
                    Start = apt.StartTime.ToLocalTime(),
                    End = apt.EndTime.ToLocalTime(),
                    StatusName = statusName
                });
            }
        }

        /// <summary>
        /// Serializes a one-event iCalendar from the projected row, so it uses the local-converted
        /// times. It writes the result to a randomly named .ics file in the temp folder and passes
        /// that path to Process.Start to open it.
        /// </summary>
        public void ExportAppointment(CustomAppointment appointment)
        {
            if (appointment == null) return;

            var calendarEvent = new CalendarEvent()
            {
                Summary = appointment.Subject,
                Start = new CalDateTime(appointment.Start),
                End = new CalDateTime(appointment.End),
                Location = appointment.Location,
            };

            var calendar = new Ical.Net.Calendar();
            calendar.Events.Add(calendarEvent);

            var serializer = new CalendarSerializer();
            var serializedCalendar = serializer.SerializeToString(calendar);

            var tmp = Path.GetTempPath();
            var path = Path.Combine(tmp, $"{Guid.NewGuid()}.ics");

            File.WriteAllText(path, serializedCalendar);

            Process.Start(path);
        }

        /// <summary>
        /// Requests the lead detail page for the row's LeadId by publishing an OpenPageEvent on the
        /// UI thread.
        /// </summary>
        public async void OpenLeadFromAppointment(CustomAppointment appointment)
        {
            if (appointment == null) return;

            var pageEvent = new OpenPageEvent(typeof(LeadDetailViewModel), appointment.LeadId);
            await EventAggregator.PublishOnUIThreadAsync(pageEvent);
        }

        /// <summary>
        /// Offers the raw DTO start and end as dialog defaults, not the local-converted row times.
        /// It returns silently if the row's Id is not in allAppointments or if the dialog is
        /// dismissed. After a successful call it reloads, which rebuilds both lists.
        /// </summary>
        public async void OpenReschedule(CustomAppointment appointmentEvent)
        {
            if (appointmentEvent == null) return;

            var appointment = allAppointments.Where(x => x.Id == appointmentEvent.AppointmentId).FirstOrDefault();
            if (appointment == null)
            {
                return;
            }

            var title = Translation.GetTranslation("Reschedule") + ": " + appointmentEvent.Subject;
            var dialog = leadDialog.ShowAppointmentRescheduleDialog(appointment.StartTime, appointment.EndTime, TelerikTheme, title);

            // Needs an OK response and a data payload; any other outcome sends nothing to the
            // server.
            if (dialog == null || dialog.Response != DialogResult.OK || dialog.Data == null)
            {
                return;
            }

            var request = new AppointmentRescheduleRequestDTO()
            {
                AppointmentId = appointment.Id,
                StartTime = dialog.Data.StartTime,
                EndTime = dialog.Data.EndTime,
                Note = dialog.Data.Note
            };

            try
            {
                ShowBusyIndicator = true;

                var response = await appointmentClient.RescheduleAppointment(WloperatorId, ExternalType.FOCUS_TM, request);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(title, response.Errors);
                    return;
                }

                await LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Opens a web map search by URL-encoding the whole location string as the q parameter; a
        /// row with an empty location opens nothing.
        /// </summary>
        public void OpenMaps(CustomAppointment appointment)
        {
            if (appointment == null) return;

            var mapUrl = "https://maps.google.com/";

            if (string.IsNullOrEmpty(appointment.Location))
            {
                return;
            }

            var adress = WebUtility.UrlEncode(appointment.Location);
            var url = mapUrl + "?q=" + adress;

            Process.Start(url);
        }

        /// <summary>
        /// Follows the same lookup, busy and reload flow as OpenReschedule. Here the dialog returns
        /// only a note, which is passed on as returned, and the cancel call takes no ExternalType.
        /// </summary>
        public async void OpenCancelAppointment(CustomAppointment appointmentEvent)
        {
            if (appointmentEvent == null) return;

            var appointment = allAppointments.Where(x => x.Id == appointmentEvent.AppointmentId).FirstOrDefault();
            if (appointment == null)
            {
                return;
            }

            var title = Translation.GetTranslation("Cancel") + ": " + appointmentEvent.Subject;
            var dialog = leadDialog.ShowAppointmentCancelDialog(TelerikTheme, title);

            // Only the OK response is checked here, so a null note still produces a request.
            if (dialog == null || dialog.Response != DialogResult.OK)
            {
                return;
            }

            var request = new AppointmentCancelRequestDTO()
            {
                AppointmentId = appointment.Id,
                Note = dialog.Data,
            };

            try
            {
                ShowBusyIndicator = true;

                var response = await appointmentClient.CancelAppointment(WloperatorId, request);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(title, response.Errors);
                    return;
                }

                await LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Works on SelectedAppointment rather than a passed row. It looks up the row's DTO, shows
        /// the detail dialog and starts the handler for the chosen action without awaiting it. Each
        /// handler then runs its own dialog and service call. A Cancel response, NOTHING or an
        /// unrecognised action ends here.
        /// </summary>
        public async void ShowAppointmentDialog()
        {
            if (SelectedAppointment == null) return;

            var appointment = allAppointments.Where(x => x.Id == SelectedAppointment.AppointmentId).FirstOrDefault();

            if (appointment == null)
            {
                return;
            }


            var title = Translation.GetTranslation("Appointment") + ": " + SelectedAppointment.Subject;
            var result = await leadDialog.ShowAppointmentDialog(appointment, SelectedAppointment, TelerikTheme, title);

            if (result == null || result.Response == DialogResult.Cancel || result.Data == AppointmentDialogAction.NOTHING)
            {
                return;
            }

            if(result.Data == AppointmentDialogAction.OPEN_LEAD)
            {
                OpenLeadFromAppointment(SelectedAppointment);
                return;
            }

            if (result.Data == AppointmentDialogAction.RESCHEDULE)
            {
                OpenReschedule(SelectedAppointment);
                return;
            }

            if (result.Data == AppointmentDialogAction.CANCEL)
            {
                OpenCancelAppointment(SelectedAppointment);
                return;
            }
        }

        /// <summary>
        /// Only the Employee and Status columns are used, and only their first value. An empty list
        /// or an empty first value clears the criterion. A non-numeric value leaves the previous
        /// criterion unchanged. Nothing reloads here.
        /// </summary>
        public void Handle(FilteringEvent message)
        {
            if(message.ColumnName == "Employee")
            {
                if (message.Values.Count == 0 || message.Values.First() == "")
                {
                    SearchEmployeeId = null;
                }
                else
                {
                    if (int.TryParse(message.Values.First(), out var employeeId))
                    {
                        SearchEmployeeId = employeeId;
                    }
                }

            }

            if(message.ColumnName == "Status")
            {
                if (message.Values.Count == 0 || message.Values.First() == "")
                {
                    SearchAppointmentStatus = null;
                }
                else
                {
                    if (int.TryParse(message.Values.First(), out var id))
                    {
                        // The parsed id is cast directly to the enum, so "3" becomes
                        // (AppointmentStatus)3 whether or not that value is named.
                        SearchAppointmentStatus = (AppointmentStatus)id;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation with Yes/No/Cancel, and only Yes proceeds. On success it shows a
        /// notice and does not reload the list.
        /// </summary>
        public async void SyncAppointmnet(CustomAppointment selectedAppointment)
        {
            if (selectedAppointment == null) return;

            var dialog = System.Windows.MessageBox.Show(Translation.GetTranslation("Are you sure you want to sync appointment?"), Translation.GetTranslation("Sync Appointment"), MessageBoxButton.YesNoCancel);
            if (dialog != MessageBoxResult.Yes)
            {
                return;
            }

            try
            {
                ShowBusyIndicator = true;

                var response = await syncService.SyncAppointment(WloperatorId, selectedAppointment.AppointmentId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors("Sync Appointment", response.Errors);
                    return;
                }

                System.Windows.MessageBox.Show(Translation.GetTranslation("Appointment will be synced shortly to calendar."), Translation.GetTranslation("Sync Appointment"), MessageBoxButton.OK);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
    }
}
