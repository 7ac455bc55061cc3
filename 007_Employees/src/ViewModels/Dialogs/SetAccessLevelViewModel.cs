/*
 * Runs a modal dialog in which the user chooses an access level for an employee. Show stores the
 * employee and the available levels, then opens this view model through the window manager with
 * the employee's name as title and resizing turned off. The call blocks until the window closes.
 * SaveChanges and Close record a DialogResult in _response before closing, and Show returns it
 * afterwards, or Abort when neither has set one. The selected level is identified by
 * Employee.AccessLevelId. The AccessLevels getter builds a new translated list sorted by Level on
 * every read.
 */
using Caliburn.Micro;
using Employees.Dialogs.DialogResults;
using Employees.Services.Interfaces;
using EmployeeService.Contracts.DTOs;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls.Layout;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Translations;
using WPFDialogs.Interfaces;
using System;
using System.Windows;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using Employees.Presentations;
using System.Runtime.CompilerServices;


namespace Employees.ViewModels.Dialogs
{
    /// <summary>
    /// Used to select/change default access level on wlOperators
    /// </summary>
    public class SetAccessLevelViewModel : Caliburn.Micro.Screen
    {
        #region private injected properties

        private readonly IEmployeeService employeeServices;
        
        private readonly IIdentityService identityService;
        private readonly IEventAggregator eventAggregator;
        private readonly IWindowManager windowManager;
        private readonly IDialogHandler dialogHandler;
        /// <summary>
        /// Holds the outcome written by Close or SaveChanges and read by Show once the dialog has
        /// closed. It stays null until one of them runs.
        /// </summary>
        private DialogResult<SetAccessLevelResults> _response;
        public ITranslateView TranslateView { get; set; }

        #endregion

        #region private properties

        private Employee _employee;
        /// <summary>
        /// Holds the levels exactly as passed to Show, with untranslated names. The getter never
        /// hands out this collection itself.
        /// </summary>
        private ObservableCollection<AccessLevelDTO> accessLevels = new ObservableCollection<AccessLevelDTO>();
        #endregion




        public SetAccessLevelViewModel(IWindowManager windowManager, IEmployeeService employeeServices, IIdentityService identityService, IEventAggregator eventAggregator, IDialogHandler dialogHandler)
        {
            this.identityService = identityService;
            this.employeeServices = employeeServices;
            this.eventAggregator = eventAggregator;
            this.windowManager = windowManager;
            this.dialogHandler = dialogHandler;

            this.eventAggregator.Subscribe(this);

        }



        public Employee Employee
        {
            get => _employee;
            set
            {
                _employee = value;
                NotifyOfPropertyChange(() => Employee);
            }
        }

        public ObservableCollection<AccessLevelDTO> AccessLevels
        {
            get
            {
                // Every read copies each level and runs Name through Translation.GetTranslation.
                // The stored names therefore stay untranslated and are never translated twice, and
                // changes to the returned collection never reach the backing field.
                var lst = new List<AccessLevelDTO>();
                foreach (var accessLevel in accessLevels)
                {
                    var al = new AccessLevelDTO
                    {
                        AllCompanies = accessLevel.AllCompanies,
                        Created = accessLevel.Created,
                        CreatedUser = accessLevel.CreatedUser,
                        GlobalSearch = accessLevel.GlobalSearch,
                        Id = accessLevel.Id,
                        LastEdit = accessLevel.LastEdit,
                        LastEditUser = accessLevel.LastEditUser,
                        Level = accessLevel.Level,
                        Name = Translation.GetTranslation(accessLevel.Name)
                    };
                    lst.Add(al);
                }
                // The copies are sorted by Level, so levels stored as 3, 1, 2 come back as 1, 2,
                // 3.
                var newalvalues = new ObservableCollection<AccessLevelDTO>(lst.OrderBy(x => x.Level));
                return newalvalues;
            }
            set
            {
                // This is a reference comparison: assigning the same collection instance raises no
                // change notification.
                if (accessLevels == value) return;
                accessLevels = value;
                NotifyOfPropertyChange(() => AccessLevels);
            }
        }

        public void AccessLevelChanged()
        {
            // The name is taken from the translated copy, so the employee receives the translated
            // name, or null when no level has that Id.
            Employee.AccessLevelName = AccessLevels.Where(x => x.Id == Employee.AccessLevelId).FirstOrDefault()?.Name;
            
        }


        public void Close(RadButton button)
        {
            // Cancel carries no result, and the window is closed with a false dialog result.
            _response = new(DialogResult.Cancel, null);
            TryClose(false);
        }

        public void SaveChanges(RadButton button)
        {
            var selectedAccess = AccessLevels.Where(x => x.Id == Employee.AccessLevelId).FirstOrDefault();
            // When no level matches the employee's AccessLevelId, the method returns without
            // setting a response, and the dialog stays open.
            if (selectedAccess == null) return;

            var result = new SetAccessLevelResults
            {
                AccessLevel = selectedAccess
            };

            // The matching level goes back to the caller inside the result with OK, and the window
            // is closed with a true dialog result.
            _response = new DialogResult<SetAccessLevelResults>(DialogResult.OK, result);
            TryClose(true);
        }


        public DialogResult<SetAccessLevelResults> Show(Employee employee, ObservableCollection<AccessLevelDTO> accessLevels)
        {
            // Caliburn.Micro's window manager applies the settings object's properties to the
            // window it creates.
            dynamic Modalsettings = new System.Dynamic.ExpandoObject();
            Modalsettings.Title = employee.Name;
            Modalsettings.WindowStyle = WindowStyle.ThreeDBorderWindow;
            Modalsettings.ShowInTaskbar = true;
            Modalsettings.WindowState = WindowState.Normal;
            Modalsettings.ResizeMode = ResizeMode.NoResize;

            // Both properties must be set before ShowDialog, because the dialog reads them while
            // it is open.
            Employee = employee;
            AccessLevels = accessLevels;
           
            windowManager.ShowDialog(this, null, Modalsettings);

            // If the window was closed without either button having set a response, the caller
            // receives Abort with no result.
            return _response ??= new(DialogResult.Abort, null);
        }

        public void TranslateNow()
        {
            // When no TranslateView has been assigned, translation is skipped.
            if (TranslateView != null)
            {
                TranslateView.TranslateNow();
            }
        }
    }
}
