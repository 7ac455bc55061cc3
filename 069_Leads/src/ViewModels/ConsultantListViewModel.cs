/*
 * Keeps an editable grid of consultants for the current operator, each tied to an employee, and
 * writes edits back through IConsultantService. LoadData fetches the consultants, then the
 * company's employees through IEmployeeClient. Only after both are loaded does it fill each row's
 * EmployeeName from that list and mark the row Unchanged. New rows and dialog edits carry their
 * intent in ObjectState, and SaveData sends each changed row to create, delete or update with
 * WloperatorId. Saved rows are swapped for the server's copies, and MapConsultant is reapplied
 * wherever a row may have a new EmployeeId, so the displayed name follows it.
 */
using ApiClients.EmployeeAPI;
using Caliburn.Micro;
using Leads.Extensions;
using Leads.Interfaces;
using Leads.Interfaces.Services;
using Leads.Presentation;
using Microsoft.Extensions.Configuration;
using WpfControls;
using WpfControls.Layout;
using System.Collections.Generic;
using WPFDialogs.Interfaces;
using System.Windows;
using WpfControls.Layout.Events;
using Translations;
using System.Linq;
using System.Collections.ObjectModel;
using Events;
using System;
using EmployeeService.Contracts.DTOs;
using System.Windows.Controls;
using CommonDTO.Extensions;

namespace Leads.ViewModels
{
    public class ConsultantListViewModel : CommonListViewModel
    {
        public ObservableCollection<Consultant> Consultantes { get => consultantes; set { if (consultantes == value) return; consultantes = value; SetRowCountText(); NotifyOfPropertyChange(() => Consultantes); } }
        public List<Consultant> SelectedConsultantes { get => selectedConsultantes; set { if (selectedConsultantes == value) return; selectedConsultantes = value; SetRowCountText(); NotifyOfPropertyChange(() => SelectedConsultantes); } }
        /// <summary>
        /// Publishes a SelectionChangedEvent with the new consultant, which may be null, and this
        /// view model's type before the property notification.
        /// </summary>
        public Consultant SelectedConsultant { get => selectedConsultant; set { if (selectedConsultant == value) return; selectedConsultant = value; EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType())); NotifyOfPropertyChange(() => this.SelectedConsultant); } }
        /// <summary>
        /// This employee list resolves names in MapConsultant and is also the choice list passed to
        /// the detail dialog. Its setter does not touch the row count.
        /// </summary>
        public List<EmployeeSimpleDTO> Employees { get => employees; set { if (employees == value) return; employees = value; NotifyOfPropertyChange(() => Employees); } }

        private readonly IConsultantService service;
        private readonly IDialogHandler dialogHandler;
        private readonly ILeadDialog leadDialog;
        private readonly IEmployeeClient employeeClient;

        private Consultant selectedConsultant;
        private ObservableCollection<Consultant> consultantes = new ObservableCollection<Consultant>();
        private List<Consultant> selectedConsultantes = new List<Consultant>();
        /// <summary>
        /// Starts empty, so calling MapConsultant before the first load sets EmployeeName to null.
        /// </summary>
        private List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();

        public ConsultantListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, IConsultantService service, IDialogHandler dialogHandler, ILeadDialog leadDialog, IEmployeeClient employeeClient) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.leadDialog = leadDialog;
            this.employeeClient = employeeClient;
        }

        /// <summary>
        /// If loading consultants fails, the method returns before fetching employees. GetEmployees
        /// runs before MapConsultantes because the names come from Employees. The finally clears
        /// the busy indicator even if either call throws.
        /// </summary>
        public override async System.Threading.Tasks.Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetConsultants(WloperatorId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Consultants"), response.Errors);
                    return;
                }
                await GetEmployees();
                Consultantes = new ObservableCollection<Consultant>(response.Data);
                MapConsultantes();
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }
        public override async System.Threading.Tasks.Task<bool> SaveData()
        {
            try
            {
                ShowBusyIndicator = true;
                // The snapshot lets the loop remove and add items in Consultantes without
                // enumerating the live collection.
                var changedConsultantes = Consultantes.Where<Consultant>(x => x.ObjectState != ObjectState.Unchanged).ToList<Consultant>();
                if (!changedConsultantes.Any())
                {
                    return true;
                }
                Dictionary<string, List<CommonDTO.ErrorDTO>> errors = new Dictionary<string, List<CommonDTO.ErrorDTO>>();
                foreach (Consultant consultant in changedConsultantes)
                {
                    CommonDTO.ResponseDTO<Consultant> response;
                    if (consultant.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateConsultant(WloperatorId, consultant);
                    }
                    else if (consultant.ObjectState == ObjectState.Deleted)
                    {
                        // A successful delete carries no row, so Data stays null and the
                        // consultant is only removed below.
                        CommonDTO.ResponseDTO deleted = await service.DeleteConsultant(WloperatorId, consultant.Id);
                        response = (!deleted.Success ? new CommonDTO.ResponseDTO<Consultant>(deleted.Errors) : new CommonDTO.ResponseDTO<Consultant>
                        {
                            Success = true
                        });
                    }
                    else
                    {
                        response = await service.UpdateConsultant(WloperatorId, consultant);
                    }
                    if (!response.Success)
                    {
                        // The key is "EmployeeId - Id". Rows sharing a key, such as new rows with Id
                        // 0 for the same employee, have their errors combined.
                        string errorKey = string.Format("{0} - {1}", consultant.EmployeeId, consultant.Id);
                        errors.AddErrors(errorKey, response.Errors);
                    }
                    else
                    {
                        // The server's copy replaces the row at the end of the list, and
                        // MapConsultant fills its EmployeeName from the local Employees list
                        // before it is added. Failed rows keep their state and are sent again on
                        // the next save.
                        Consultantes.Remove(consultant);
                        if (response.Data != null)
                        {
                            MapConsultant(response.Data);
                            response.Data.ObjectState = ObjectState.Unchanged;
                            Consultantes.Add(response.Data);
                        }
                    }
                }
                // Example: two adds succeed and one delete fails. Two rows are replaced, one error
                // entry is shown, and false is returned so callers can tell that not every change
                // was saved.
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
        public override void HandleNewEvent()
        {
            var consultant = new Consultant();
            consultant.WLOperatorId = WloperatorId;
            // The new row carries the operator id and the Added state, so the next SaveData
            // creates it.
            consultant.ObjectState = ObjectState.Added;
            var dialogResult = leadDialog.ShowConsultantDetailDialog(consultant, Employees, TelerikTheme, Translation.GetTranslation("New Consultant") ?? "");
            // Only Cancel or a null result discards the new row; any other response maps its
            // employee name and adds it.
            if (dialogResult == null || dialogResult.Response == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            MapConsultant(consultant);
            Consultantes.Add(consultant);
        }

        public void RowDoubleClick(Consultant value)
        {
            // The copy and the saved state restore the row if the dialog, which edits it in place,
            // is not confirmed with OK.
            Consultant originalConsultant = new Consultant();
            var originalObjectState = value.ObjectState;
            ObjectManipulator.CopyProperties(value, originalConsultant);
            var dialogResult = leadDialog.ShowConsultantDetailDialog(value, Employees, TelerikTheme, Translation.GetTranslation("Edit Consultant") ?? "");
            if (dialogResult == null || dialogResult.Response != System.Windows.Forms.DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(originalConsultant, value);
                value.ObjectState = originalObjectState;
            }
            else
            {
                // On OK the employee name is resolved again for SelectedConsultant.
                MapConsultant(SelectedConsultant);
            }
        }
        private async System.Threading.Tasks.Task GetEmployees()
        {
            // Fetches the simple employee list for CompanyId, passing false as the second
            // argument, and assigns it through the Employees setter.
            Employees = await employeeClient.GetEmployeesSimple(CompanyId, false);
        }
        /// <summary>
        /// Unchanged is set after the name is filled, so freshly loaded rows are not picked up by
        /// SaveData.
        /// </summary>
        private void MapConsultantes()
        {
            foreach (Consultant consultant in Consultantes)
            {
                MapConsultant(consultant);
                consultant.ObjectState = ObjectState.Unchanged;
            }
        }
        /// <summary>
        /// Example: 8 consultants with none selected give "Rows: 8"; with 2 selected the text is
        /// "Rows: 2/8".
        /// </summary>
        public override void SetRowCountText()
        {
            if (!SelectedConsultantes.Any())
            {
                RowCountText = string.Format("{0}: {1}", Translation.GetTranslation("Rows"), Consultantes.Count);
            }
            else
            {
                RowCountText = string.Format("{0}: {1}/{2}", Translation.GetTranslation("Rows"), SelectedConsultantes.Count, Consultantes.Count);
            }
        }
        public void MapConsultant(Consultant consultant)
        {
            // Takes the first employee whose Id equals EmployeeId. If none matches, or Employees
            // is empty, EmployeeName becomes null. Example: EmployeeId 7 with employees 5 and 7
            // gets the name of employee 7.
            consultant.EmployeeName = Employees.Where(x => x.Id == consultant.EmployeeId).FirstOrDefault()?.Name;
        }
        public void ConsultantSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Does nothing when no row is selected; otherwise it resolves the selected row's
            // employee name again whenever the grid raises a selection change.
            if (SelectedConsultant == null)
            {
                return;
            }
            MapConsultant(SelectedConsultant);
        }
    }
}
