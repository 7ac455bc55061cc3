/*
 * A Caliburn.Micro dialog screen that schedules a closure event for an employee. Show opens it
 * modally, titled with the employee's name and not resizable, and blocks until the screen closes.
 * The Close and PlanClosing button handlers each store a DialogResult in _response before closing
 * the screen, and Show returns that result. PlanClosing asks the identity service to create a
 * CLOSE_EMPLOYEE event from the chosen date and the RemoveEmployee flag, and shows any failure
 * through the dialog handler. The Employee property is read by PlanClosing, so it must be set
 * before the user can plan a closure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using CommonDTO;
using Employees.Presentations;
using Employees.Services.Interfaces;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls.Layout;

namespace Employees.ViewModels.Dialogs
{
    public class PlanClosingViewModel : Screen
    {
        public PlanClosingViewModel(
            IWindowManager windowManager,
            IEmployeeService employeeServices,
            IIdentityService identityService,
            IEventAggregator eventAggregator,
            IDialogHandler dialogHandler)
        {
            this.identityService = identityService;
            this.employeeServices = employeeServices;
            this.eventHandler = eventAggregator;
            this._windowManager = windowManager;
            this.dialogHandler = dialogHandler;
            this.eventHandler.Subscribe(this);
        }

        private readonly IEmployeeService employeeServices;
        private readonly IIdentityService identityService;
        private readonly IEventAggregator eventHandler;
        private readonly IWindowManager _windowManager;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Stays null until a button handler sets it, and Show turns a null into Abort, so closing
        /// the window any other way reports Abort.
        /// </summary>
        private DialogResult<Event> _response;

        private bool removeEmployee = false;
        public bool RemoveEmployee
        {
            get => removeEmployee;
            set
            {
                removeEmployee = value;
                NotifyOfPropertyChange(() => removeEmployee);
            }
        }

        private DateTime? schedulerClosed;
        public DateTime? SchedulerClosed
        {
            get => schedulerClosed;
            set
            {
                schedulerClosed = value;
                NotifyOfPropertyChange(() => schedulerClosed);
            }
        }

        private Employee _employee;
        public Employee Employee
        {
            get => _employee;
            set
            {
                _employee = value;
                NotifyOfPropertyChange(() => _employee);
            }
        }

        //--------------------------------- Member functions -----------------------------------

        public void Close(RadButton button)
        {
            // Cancel with no event lets callers tell a user dismissal apart from a failure (Abort)
            // and a success (OK).
            _response = new DialogResult<Event>(System.Windows.Forms.DialogResult.Cancel, null);

            TryClose(false);
        }

        public async void PlanClosing(RadButton button)
        {
            // With no date chosen the click does nothing and the dialog stays open.
            if (SchedulerClosed != null)
            {
                var errors = new Dictionary<string, List<WPFDialogs.Presentation.Error>>();
                try
                {
                    // The result exposes Success, Data and Errors, and on success Data is the
                    // created event that is handed back to the caller.
                    var created = await identityService.CreateEvent(_employee.Id, IdentityService.DTO.Enums.EventType.CLOSE_EMPLOYEE, SchedulerClosed.GetValueOrDefault(DateTime.MaxValue), RemoveEmployee);

                    if (created.Success)
                    {
                        _response = new DialogResult<Event>(System.Windows.Forms.DialogResult.OK, created.Data);
                    }
                    else
                    {
                        // Only the first reported error message is shown, and the generic text
                        // below replaces it when the service gives no message.
                        var error = new WPFDialogs.Presentation.Error()
                        {
                            Message = created?.Errors?.FirstOrDefault()?.Message,
                        };
                        if (error.Message == null)
                            error = new WPFDialogs.Presentation.Error() { Message = "An unexpected error occured while scheduling closure" };

                        var errorsList = new List<WPFDialogs.Presentation.Error>();
                        errorsList.Add(error);

                        // Errors are keyed by the employee id as a string, each key holding a
                        // one-item list.
                        errors.Add(_employee.Id.ToString(), errorsList);

                        dialogHandler.ShowErrors(errors);

                        _response = new DialogResult<Event>(System.Windows.Forms.DialogResult.Abort, null);
                    }

                    // The dialog closes after both success and a reported failure, which lets the
                    // blocked ShowDialog call in Show return.
                    TryClose(false);
                }
                catch (Exception ex)
                {
                    // The indexer is used here rather than Add, so an entry already stored under
                    // this id is overwritten instead of raising a duplicate-key error.
                    errors[_employee.Id.ToString()] = new List<WPFDialogs.Presentation.Error> { new WPFDialogs.Presentation.Error() { Message = ex.Message } };
                    dialogHandler.ShowErrors(errors);
                    _response = new DialogResult<Event>(System.Windows.Forms.DialogResult.Abort, null);
                    TryClose(false);
                }
            }
        }

        /// <summary>
        /// Returns OK with the created event, Cancel when the user dismissed the dialog, or Abort
        /// on failure or any other way of closing.
        /// </summary>
        public DialogResult<Event> Show(Employee employee)
        {
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            settings.ShowInTaskbar = true;
            settings.Title = employee.Name;
            settings.WindowState = System.Windows.WindowState.Normal;
            settings.ResizeMode = System.Windows.ResizeMode.NoResize;

            this._windowManager.ShowDialog(this, null, settings);

            if (_response == null)
                _response = new DialogResult<Event>(System.Windows.Forms.DialogResult.Abort, null);

            return _response;
        }

        public ITranslateView TranslateView { get; set; }

        /// <summary>
        /// Forwards the request to the attached view, and does nothing when no view has been
        /// assigned.
        /// </summary>
        public void TranslateNow()
        {
            if (TranslateView != null)
            {
                TranslateView.TranslateNow();
            }
        }
    }
}
