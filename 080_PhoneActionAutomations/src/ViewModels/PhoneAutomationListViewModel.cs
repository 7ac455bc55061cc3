/*
 * Lists a company's phone automations for editing and writes pending changes back through the
 * automation service. LoadData fetches the employees and the automations, then MapAutomations
 * fills the display names and marks every automation, action and extension Unchanged, which makes
 * the loaded data the baseline for change tracking. SaveData sends each changed automation to
 * update, create or delete according to its ObjectState, swaps each saved item for the server's
 * copy prepared the same way, and collects failures for a single error dialog. Selection changes
 * are published as SelectionChangedEvent, double-click and "new" open the detail page through
 * OpenPageEvent, and ShowHistory opens the history dialog for the selected row.
 */
using ApiClients.EmployeeAPI;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using Events;
using Microsoft.Extensions.Configuration;
using PhoneActionAutomations.Interfaces;
using PhoneActionAutomations.Interfaces.Services;
using PhoneActionAutomations.Models;
using PhoneActionAutomations.Presentations;
using WpfControls.Layout;
using WpfControls;
using Caliburn.Micro;
using WPFDialogs.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using CommonDTO.Extensions;

namespace PhoneActionAutomations.ViewModels
{
    public class PhoneAutomationListViewModel : CommonListViewModel
    {
        private readonly IPhoneAutomationService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IEmployeeClient employeeClient;
        private readonly IPhoneActionDialog phoneActionDialog;
        private ObservableCollection<PhoneAutomation> phoneAutomations = new ObservableCollection<PhoneAutomation>();
        private List<PhoneAutomation> selectedPhoneAutomations = new List<PhoneAutomation>();
        private PhoneAutomation selectedPhoneAutomation;
        /// <summary>
        /// Null until LoadData runs; MapAutomations and SaveData dereference it, and each
        /// automation is given this same list instance.
        /// </summary>
        private List<EmployeeSimpleDTO> employees;

        #region Properties
        public ObservableCollection<PhoneAutomation> PhoneAutomations
        {
            get => phoneAutomations;
            set
            {
                if (phoneAutomations == value) return;
                phoneAutomations = value;
                NotifyOfPropertyChange(() => PhoneAutomations);
            }
        }

        public List<PhoneAutomation> SelectedPhoneAutomations
        {
            get => selectedPhoneAutomations;
            set
            {
                if (value == selectedPhoneAutomations) return;
                selectedPhoneAutomations = value;
                NotifyOfPropertyChange(() => SelectedPhoneAutomations);
            }
        }

        public PhoneAutomation SelectedPhoneAutomation
        {
            get => selectedPhoneAutomation;
            set
            {
                if (value == selectedPhoneAutomation) return;
                selectedPhoneAutomation = value;
                // Published before the property notification, with the new value (null when
                // cleared) and this view model's type as the source.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedPhoneAutomation);
            }
        }

        public List<EmployeeSimpleDTO> Employees
        {
            get => employees;
            set
            {
                if (value == employees) return;
                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        #endregion

        #region Constructor
        public PhoneAutomationListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IPhoneAutomationService service, IDialogHandler dialogHandler, IEmployeeClient employeeClient, IPhoneActionDialog phoneActionDialog) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.employeeClient = employeeClient;
            this.phoneActionDialog = phoneActionDialog;
        }
        #endregion

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                // Employees are loaded first so that MapAutomations can resolve names; if loading
                // the automations then fails, the new employees are kept alongside the old list.
                Employees = await employeeClient.GetEmployeesSimple(CompanyId, false);
                var response = await service.GetPhoneAutomations(CompanyId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translations.Translation.GetTranslation("Load Data"), response.Errors);
                    return;
                }

                PhoneAutomations = new ObservableCollection<PhoneAutomation>(response.Data);
                // The old selection refers to objects that are no longer in the new collection, so
                // both selections are cleared.
                SelectedPhoneAutomation = null;
                SelectedPhoneAutomations = new List<PhoneAutomation>();
                MapAutomations();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        #region Save Data - through main window
        public override async Task<bool> SaveData()
        {
            try
            {
                // Unchanged items are skipped; the loop sends Modified to update, Added to create,
                // and any other state to delete.
                List<PhoneAutomation> changes = PhoneAutomations.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                // When nothing has changed it returns true at once, without showing the busy
                // indicator.
                if (!changes.Any()) return true;

                ShowBusyIndicator = true;
                // Keys include the automation name and id, so each failed item is reported on its
                // own unless it shares both, as new items with Id 0 and one name do; the loop
                // carries on after a failure, so one bad item does not stop the rest.
                Dictionary<string, List<ErrorDTO>> errors = new();
                foreach (PhoneAutomation automation in changes)
                {
                    ResponseDTO<PhoneAutomation> response;
                    if (automation.ObjectState == ObjectState.Modified) response = await service.UpdatePhoneAutomation(automation);
                    else if (automation.ObjectState == ObjectState.Added) response = await service.CreatePhoneAutomation(automation);
                    else
                    {
                        var deleted = await service.DeletePhoneAutomation(automation.CompanyId, automation.EmployeeId, automation.Id);
                        // The delete result is turned into a typed response without Data, so the
                        // shared failure path applies and a deleted item is removed but not added
                        // back.
                        response = deleted.Success ? new ResponseDTO<PhoneAutomation> { Success = true } : new ResponseDTO<PhoneAutomation>(deleted.Errors);
                    }

                    if (!response.Success)
                    {
                        string errorKey = $"Automation: {automation.Name} ({automation.Id})";
                        errors.AddErrors(errorKey, response.Errors);
                        continue;
                    }

                    // The saved item is appended at the end rather than put back in place, so
                    // saved rows move down: A, B, C with B modified becomes A, C, B'.
                    PhoneAutomations.Remove(automation);
                    if (response.Data is not null)
                    {
                        response.Data.Employees = Employees;
                        // An employee id with no match gives an empty name, as in MapAutomations.
                        response.Data.EmployeeName = Employees.Where(x => x.Id == automation.EmployeeId).FirstOrDefault()?.Name ?? "";
                        response.Data.StartTypeName = automation.StartType.ToString();
                        response.Data.CallDirectionName = automation.CallDirection.ToString();
                        // The server copy is reset the same way MapAutomations resets loaded
                        // items, so it does not count as a change on the next save.
                        response.Data.ObjectState = ObjectState.Unchanged;
                        response.Data.Actions.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                        response.Data.Extensions.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                        PhoneAutomations.Add(response.Data);
                    }
                }

                // Returns false if any item failed, even though the successful ones are already
                // saved and replaced; failed items keep their state, so the next SaveData sends
                // them again.
                if (errors.Any())
                {
                    dialogHandler.ShowErrors(errors);
                    return false;
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        #endregion

        /// <summary>
        /// Fills in the employee list, employee name and enum display names, then resets states. It
        /// must run after Employees is set, because it reads Employees for each item.
        /// </summary>
        private void MapAutomations()
        {
            foreach (PhoneAutomation automation in PhoneAutomations)
            {
                automation.Employees = Employees;
                automation.EmployeeName = Employees.Where(x => x.Id == automation.EmployeeId).FirstOrDefault()?.Name ?? "";
                automation.StartTypeName = automation.StartType.ToString();
                automation.CallDirectionName = automation.CallDirection.ToString();
                automation.ObjectState = ObjectState.Unchanged;
                automation.Actions.ForEach(x => x.ObjectState = ObjectState.Unchanged);
                automation.Extensions.ForEach(x => x.ObjectState = ObjectState.Unchanged);
            }
        }

        #region Events
        internal void EmployeeChanged(object sender, SelectionChangedEventArgs e)
        {
            // Needs a selected automation. Unlike MapAutomations, an employee id with no match
            // leaves the name null rather than empty.
            SelectedPhoneAutomation.EmployeeName = Employees.Where(x => x.Id == SelectedPhoneAutomation.EmployeeId).FirstOrDefault()?.Name;
        }

        internal void StartTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedPhoneAutomation.StartTypeName = SelectedPhoneAutomation.StartType.ToString();
        }

        internal void CallDirectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedPhoneAutomation.CallDirectionName = SelectedPhoneAutomation.CallDirection.ToString();
        }

        public async void RowDoubleClick(PhoneAutomation configValue)
        {
            // The detail page receives the row's employee id and automation id and is opened
            // through the event aggregator rather than directly.
            OpenPhoneAutomationDetail data = new() { EmployeeId = configValue.EmployeeId, PhoneAutomationId = configValue.Id };
            await EventAggregator.PublishOnUIThreadAsync(new OpenPageEvent(typeof(PhoneAutomationDetailViewModel), data));
        }

        public override async void HandleNewEvent()
        {
            // Zero for both ids is what sets this request apart from RowDoubleClick, which passes
            // the row's real ids.
            OpenPhoneAutomationDetail data = new() { EmployeeId = 0, PhoneAutomationId = 0 };
            await EventAggregator.PublishOnUIThreadAsync(new OpenPageEvent(typeof(PhoneAutomationDetailViewModel), data));
        }
        #endregion

        #region Show History
        public async void ShowHistory()
        {
            // With no row selected, nothing happens.
            if (SelectedPhoneAutomation is null) return;
            await phoneActionDialog.ShowPhoneAutomationHistory(SelectedPhoneAutomation, TelerikTheme, Translations.Translation.GetTranslation("Phone Automation History"));
        }
        #endregion
    }
}
