/*
 * Lists the employee signer records of the current white-label operator, lets the user add and
 * edit them through a detail dialog, and writes pending changes back through the signer service.
 * LoadData fetches the signers and an employee list, marks every signer Unchanged and replaces the
 * bound collection. Adding and editing only change rows in memory, and their ObjectState records
 * what is pending. SaveData then sends each row that is not Unchanged as a create, delete or
 * update call. The Employees list is shared by the dialogs, the name lookups and the combo box
 * handlers.
 */
using ApiClients.CompanyAPI;
using ApiClients.EmployeeAPI;
using Caliburn.Micro;
using CommonDTO;
using CustomerContracts;
using Events;
using Telerik.Windows.Controls;
using Translations;
using EmployeeService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using OfferSystem.Presentations;
using OfferSystem.Interfaces;
using WPFDialogs.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using WpfControls.Controls;
using WpfControls.Layout;
using WpfControls;
using WPFDialogs;
using WPFDialogs.DialogResults;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using OfferSystem.Interfaces.Services;
using CommonDTO.Extensions;

namespace OfferSystem.ViewModels
{
    public class EmployeeSignerListViewModel : CommonListViewModel
    {
        private readonly IEmployeeSignerService service;
        private readonly IDialogHandler dialogHandler;
        private readonly IOfferDialogs offerDialogs;
        private readonly IEmployeeClient employeeClient;
        /// <summary>
        /// Bound to the grid; SaveData removes and re-adds items in this same instance rather than
        /// assigning a new collection.
        /// </summary>
        private ObservableCollection<EmployeeSigner> employeeSigners = new ObservableCollection<EmployeeSigner>();
        private List<EmployeeSigner> selectedEmployeeSigners = new List<EmployeeSigner>();
        private EmployeeSigner selectedEmployeeSigner;
        private int whitelabelCompanyId;
        /// <summary>
        /// Source for the detail dialog's choices and for turning EmployeeId and SignerEmployeeId
        /// into display names; it is empty until LoadData runs, so lookups made before then give
        /// null names.
        /// </summary>
        private List<EmployeeSimpleDTO> employees = new List<EmployeeSimpleDTO>();

        public EmployeeSignerListViewModel(
            IConfiguration configuration,
            IEventAggregator eventAggregator,
            IEmployeeSignerService service,
            IDialogHandler dialogHandler,
            IOfferDialogs offerDialogs,
            IEmployeeClient employeeClient
            ) : base(configuration, eventAggregator)
        {
            this.service = service;
            this.dialogHandler = dialogHandler;
            this.offerDialogs = offerDialogs;
            this.employeeClient = employeeClient;
        }
        
        #region Properties
        public ObservableCollection<EmployeeSigner> EmployeeSigners
        {
            get
            {
                return employeeSigners;
            }
            // Only reached when a new collection is assigned, so the row count text is not
            // recomputed here when single rows are added to or removed from the current
            // collection.
            set
            {
                if (employeeSigners == value)
                    return;
                employeeSigners = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => EmployeeSigners);
            }
        }

        public List<EmployeeSigner> SelectedEmployeeSigners
        {
            get
            {
                return selectedEmployeeSigners;
            }
            set
            {
                if (selectedEmployeeSigners == value)
                    return;
                selectedEmployeeSigners = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedEmployeeSigners);
            }
        }

        public EmployeeSigner SelectedEmployeeSigner
        {
            get
            {
                return selectedEmployeeSigner;
            }
            set
            {
                if (selectedEmployeeSigner == value)
                    return;
                selectedEmployeeSigner = value;
                // The event carries the new row, which can be null, and this view model's runtime
                // type, and it is published before the property change notification.
                EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, GetType()));
                NotifyOfPropertyChange(() => SelectedEmployeeSigner);
            }
        }

        public int WhitelabelCompanyId
        {
            get => whitelabelCompanyId;
            set
            {
                if (whitelabelCompanyId == value)
                    return;
                whitelabelCompanyId = value;
                NotifyOfPropertyChange(() => WhitelabelCompanyId);
            }
        }

        public List<EmployeeSimpleDTO> Employees
        {
            get
            {
                return employees;
            }
            set
            {
                if (employees == value)
                {
                    return;
                }
                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        #endregion

        /// <summary>
        /// When the signer request fails, the errors are shown and both the collection and
        /// Employees keep their previous contents; the finally block clears the busy flag on every
        /// exit path, exceptions included.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var response = await service.GetEmployeeSigners(WloperatorId);
                if (!response.Success)
                {
                    dialogHandler.ShowErrors(Translation.GetTranslation("Load Employee Signers"), response.Errors);
                    return;
                }

                // Employees are fetched for WhitelabelCompanyId, not WloperatorId, using whatever
                // value that property holds when loading starts (0 if it was never set).
                Employees = await employeeClient.GetEmployeesSimple(WhitelabelCompanyId, true);
                // Server rows start as Unchanged, so SaveData sends nothing for them until
                // something changes their state.
                response.Data.ForEach(signer =>
                {
                    signer.ObjectState = ObjectState.Unchanged;
                });
                EmployeeSigners = new ObservableCollection<EmployeeSigner>(response.Data);
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Returns true without calling the service when no row is pending; otherwise it returns
        /// true only if every pending row succeeded.
        /// </summary>
        public override async Task<bool> SaveData()
        {
            try
            {
                // Copied into a separate list, so removing and adding items of EmployeeSigners
                // inside the loop does not disturb the iteration.
                List<EmployeeSigner> changedRows = EmployeeSigners.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
                if (changedRows.Count == 0)
                {
                    return true;
                }

                ShowBusyIndicator = true;
                Dictionary<string, List<ErrorDTO>> errors = new Dictionary<string, List<ErrorDTO>>();
                foreach (EmployeeSigner row in changedRows)
                {
                    ResponseDTO<EmployeeSigner> response;

                    if(row.ObjectState == ObjectState.Added)
                    {
                        response = await service.CreateEmployeeSigner(row.WLOperatorId, row);
                    }
                    else
                    {
                        if (row.ObjectState == ObjectState.Deleted)
                        {
                            var deleted = await service.DeleteEmployeeSigner(row.WLOperatorId, row.Id);
                            // The delete result is wrapped so that every branch yields a
                            // ResponseDTO<EmployeeSigner>; on success its Data stays null, so the
                            // deleted row is removed below with no replacement.
                            response = deleted.Success ? new ResponseDTO<EmployeeSigner> { Success = true } : new ResponseDTO<EmployeeSigner>(deleted.Errors);
                        }
                        else
                        {
                            response = await service.UpdateEmployeeSigner(row.WLOperatorId, row);
                        }
                    }

                    if (!response.Success)
                    {
                        // The key combines Id and employee name, e.g. "0: Smith". Two new rows for
                        // the same employee both have Id 0 and give the same key, and their
                        // errors are combined.
                        string errorKey = $"{row.Id}: {row.EmployeeName}";
                        errors.AddErrors(errorKey, response.Errors);
                        // A failed row stays in the collection with its state unchanged, so the
                        // next save sends it again.
                        continue;
                    }

                    // A successful row is replaced by the server's copy, which is given the local
                    // display names and marked Unchanged before it is added at the end of the
                    // collection.
                    EmployeeSigners.Remove(row);
                    if (response.Data != null)
                    {
                        response.Data.EmployeeName = row.EmployeeName;
                        response.Data.SignerEmployeeName = row.SignerEmployeeName;
                        response.Data.ObjectState = ObjectState.Unchanged;
                        EmployeeSigners.Add(response.Data);
                    }
                }
                // Errors are shown only after every row has been tried, so a false result can
                // follow a partial save in which some rows were already replaced.
                if (errors.Count > 0)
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

        /// <summary>
        /// The new row has Id 0 and state Added, and it joins the collection only when the dialog
        /// returns OK. Names come from Employees and are null when no employee has the chosen id.
        /// </summary>
        public override void HandleNewEvent()
        {
            EmployeeSigner newEmployeeSigner = new EmployeeSigner();
            newEmployeeSigner.Id = 0;
            newEmployeeSigner.WLOperatorId = WloperatorId;
            newEmployeeSigner.ObjectState = ObjectState.Added;
            var result = offerDialogs.ShowEmployeeSignerDetail(newEmployeeSigner, Employees, TelerikTheme, Translation.GetTranslation("New Employee Signer"));
            if (result == null || result.Response != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
			result.Data.EmployeeName = Employees.Where(x => x.Id ==  result.Data.EmployeeId)?.FirstOrDefault()?.Name;
			result.Data.SignerEmployeeName = Employees.Where(x => x.Id ==  result.Data.SignerEmployeeId)?.FirstOrDefault()?.Name;
			EmployeeSigners.Add(result.Data);
        }

        /// <summary>
        /// The dialog edits the passed row in place. A property snapshot taken beforehand is copied
        /// back on cancel, and ObjectState is restored separately afterwards. On OK this method
        /// leaves ObjectState as the dialog left it.
        /// </summary>
        public void OpenEmployeeSigner(EmployeeSigner value)
        {
            EmployeeSigner oldValue = new EmployeeSigner();
            ObjectState state = value.ObjectState;

            ObjectManipulator.CopyProperties(value, oldValue);

            string title = $"{Translation.GetTranslation("Edit Employee Signer")}: {value.Id}";
            var result = offerDialogs.ShowEmployeeSignerDetail(value, Employees, TelerikTheme, title);
           
            if (result == null || result.Response != System.Windows.Forms.DialogResult.OK)
            {
                ObjectManipulator.CopyProperties(oldValue, value);
                value.ObjectState = state;
            }
            else
            {
                value.EmployeeName = Employees.Where(x => x.Id == value.EmployeeId)?.FirstOrDefault()?.Name;
                value.SignerEmployeeName = Employees.Where(x => x.Id == value.SignerEmployeeId)?.FirstOrDefault()?.Name;
            }
        }

        #region UI Events
        /// <summary>
        /// Writes the name onto SelectedEmployeeSigner, not onto a row derived from the sender, and
        /// does nothing while no row is selected.
        /// </summary>
        internal void EmployeeChanged(object sender, SelectionChangedEventArgs e)
        {
            if(SelectedEmployeeSigner == null) { return; }
            SelectedEmployeeSigner.EmployeeName = Employees.Where(x => x.Id == SelectedEmployeeSigner.EmployeeId)?.FirstOrDefault()?.Name;
        }

        internal void SignerEmployeeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedEmployeeSigner == null) { return; }
            SelectedEmployeeSigner.SignerEmployeeName = Employees.Where(x => x.Id == SelectedEmployeeSigner.SignerEmployeeId)?.FirstOrDefault()?.Name;
        }
        internal void EmployeeComboOpened(object sender, EventArgs e)
        {
            // While the combo is open, only employees that are not IsClosed are offered as new
            // choices.
            if (!(sender is RadComboBox comboBox)) return;
            comboBox.ItemsSource = Employees.Where(x => !x.IsClosed).ToList();
        }
        internal void EmployeeCombClosed(object sender, EventArgs e)
        {
            if (!(sender is RadComboBox comboBox)) return;
            // The full list, closed employees included, is restored on close, so a row that still
            // points at a closed employee has a matching item to display.
            comboBox.ItemsSource = Employees.ToList();
        }

        #endregion

    }
}
