/*
 * Backs a grid of employee–company access records for the current CompanyId. LoadData fetches the
 * records and the employee id/name list in parallel, fills in readable employee and company names,
 * and marks every row Unchanged. Edits are tracked in each row's ObjectState: the detail dialog
 * and grid deletions change it. SaveData sends only rows that are not Unchanged to the company
 * service and replaces them with the records it returns. Companies is only read here; until it is
 * assigned, company names fall back to the numeric id.
 */
using Caliburn.Micro;
using EmployeeCompanyAccess.Interfaces.Dialogs;
using EmployeeCompanyAccess.Interfaces.Services;
using EmployeeCompanyAccess.Presentation;
using Events;
using elbeLix;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Translations;
using WpfControls;
using WpfControls.Layout;

namespace EmployeeCompanyAccess.ViewModels
{
    public class EmployeeCompanyAccessListViewModel : CommonListViewModel
    {
		#region Variables

		private readonly ICompanyService companyService;
		private readonly IEmployeeService employeeService;
		private readonly IEmployeeCompanyAccessDialog employeeCompanyAccessDialog;
		private EmployeeCompany selectedEmployeeCompany;
		private Theme telerikTheme = null;
		private ObservableCollection<EmployeeCompany> employeeCompanies = new ObservableCollection<EmployeeCompany>();
		/// <summary>
		/// The grid's selection handler fills this list; only its count is used here, for the row
		/// count text.
		/// </summary>
		private List<EmployeeCompany> selectedEmployeeCompanies = new List<EmployeeCompany>();
		private List<KeyValuePair<int?, string>> employees = new List<KeyValuePair<int?, string>>();
		private List<Company> companies = new List<Company>();

		#endregion

		#region Constructors

		public EmployeeCompanyAccessListViewModel(IConfiguration configuration, IEventAggregator eventAggregator, ICompanyService companyService, IEmployeeService employeeService, IEmployeeCompanyAccessDialog employeeCompanyAccessDialog) : base(configuration, eventAggregator)
	    {
            this.companyService = companyService;
			this.employeeService = employeeService;
			this.employeeCompanyAccessDialog = employeeCompanyAccessDialog;

            base.ThemeColor = WpfHelperMethods.GetLabelColor("");
        }

	    #endregion

		#region Properties

		public override Theme TelerikTheme { get => telerikTheme; set
            {
                if (telerikTheme == value) return;
                telerikTheme = value;
                // Keeps the base class's label color in step with the theme name.
                base.ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());

                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public ObservableCollection<EmployeeCompany> EmployeeCompanies {get => employeeCompanies;set
                {
					if (employeeCompanies == value)
				        return;

					employeeCompanies = value;

            		// The row count is refreshed only when the collection instance is replaced,
            		// not when items are added to it or removed from it.
            		SetRowCountText();

		            NotifyOfPropertyChange(() => EmployeeCompanies);
		        }
		    }

		public List<EmployeeCompany> SelectedEmployeeCompanies { get => selectedEmployeeCompanies; set
			{
				if (selectedEmployeeCompanies == value)
					return;

				selectedEmployeeCompanies = value;

				SetRowCountText();

				NotifyOfPropertyChange(() => SelectedEmployeeCompanies);
			}
		}

		public EmployeeCompany SelectedEmployeeCompany { get => selectedEmployeeCompany; set
			{
				if (selectedEmployeeCompany == value)
					return;

				selectedEmployeeCompany = value;

				// Other subscribers learn of the new selection, with this view model's type as the
				// source, before bound controls are notified.
				base.EventAggregator.PublishOnCurrentThread(new SelectionChangedEvent(value, this.GetType()));
				NotifyOfPropertyChange(() => SelectedEmployeeCompany);
			}
		}

		public List<KeyValuePair<int?, string>> Employees
        {
			get => employees;
			set
			{
				if (employees == value)
					return;

				employees = value;

				NotifyOfPropertyChange(() => Employees);
			}
		}

		public List<Company> Companies
		{
			get => companies;
			set
			{
				if (companies == value)
					return;

				companies = value;

				NotifyOfPropertyChange(() => Companies);
			}
		}

		#endregion

		#region Data handling

		public override async Task LoadData()
	    {
            try
            {   
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;

				// Both loads run on the thread pool and write their properties from there.
				var taskAccess = Task.Run(async () => await LoadAccessList());
				var taskEmployee = Task.Run(async () => await LoadEmployeeList());
				
				// ConfigureAwait(false) lets the remaining steps, including the finally block,
				// continue on a pool thread instead of the caller's context.
				await Task.WhenAll(taskAccess, taskEmployee).ConfigureAwait(false);

				// This needs both lists, so it runs only after both loads finish. It also resets
				// every row to Unchanged so that freshly loaded rows are not sent by SaveData.
				MapEmployeeCompanyAccesses();
                
                await base.LoadData();
            }
            finally
            {
                // The busy flag, the timing and IsFirstLoad are updated even when a load throws.
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }

        private async Task LoadAccessList()
        {
            var list = await companyService.GetEmployeeCompanies(CompanyId);

            // A null result keeps the rows already shown.
            if (list == null)
            {
                return;
            }

            EmployeeCompanies = new ObservableCollection<EmployeeCompany>(list);

        }

        private async Task LoadEmployeeList()
        {
            Employees = await employeeService.GetEmployees(CompanyId);
        }

        private void MapEmployeeCompanyAccesses()
        {
            foreach (EmployeeCompany e in EmployeeCompanies)
            {
                MapEmployeeCompanyAccess(e);
                e.ObjectState = ObjectState.Unchanged;
            }
        }

        public void MapEmployeeCompanyAccess(EmployeeCompany employeeCompany)
        {
            // FirstOrDefault on a KeyValuePair yields (null, null) when nothing matches, and the
            // check below treats that as not found.
            var kvp = Employees.Where(x => x.Key == employeeCompany.EmployeeId)
                .FirstOrDefault();
            if (!kvp.Equals(new KeyValuePair<int?, string>(null, null)))
            {
                employeeCompany.EmployeeName = kvp.Value;
            }
            else
            {
				// For an unknown employee the name falls back to the id; for example, EmployeeId
				// 42 shows as "42".
				employeeCompany.EmployeeName = $"{employeeCompany.EmployeeId}";
			}

            // The company is matched on EmployeeCompanyId and shown by its DisplayString, or by
            // the id when no company matches.
            var company = Companies.Where(x => x.Id == employeeCompany.EmployeeCompanyId)
                .FirstOrDefault();
            if (company != null)
            {
                employeeCompany.EmployeeCompanyName = company.DisplayString;
            }
            else
            {
				employeeCompany.EmployeeCompanyName = $"{employeeCompany.EmployeeCompanyId}";
			}
        }

        public override async Task<bool> SaveData()
        {
            // Returns false without saving while a load or save is running, or when no row has
            // changed.
            if (ShowBusyIndicator)
                return false;

            var changes = EmployeeCompanies.Where(x => x.ObjectState != ObjectState.Unchanged).ToList();
            if (!changes.Any())
                return false;

            // If a service call throws, rows already processed stay saved and replaced, the rest
            // keep their state, and the exception propagates after the busy flag is cleared.
            try
            {
                ShowBusyIndicator = true;

                foreach (var change in changes)
                {
                    EmployeeCompany value = null;

					// Added rows are created, Deleted rows are deleted by company and id, and
					// every other changed state is sent as an update.
					if (change.ObjectState == ObjectState.Added)
                    {
                        value = await companyService.CreateEmployeeCompany(change);
                    }
                    else if (change.ObjectState == ObjectState.Deleted)
                    {
                        await companyService.DeleteEmployeeCompany(change.Company, change.Id);
                    }
                    else
                    {
                        value = await companyService.UpdateEmployeeCompany(change);
                    }

                    // The local row is dropped. Unless it was deleted, the record returned by the
                    // service takes its place at the end of the list, marked Unchanged.
                    EmployeeCompanies.Remove(change);

					if (change.ObjectState != ObjectState.Deleted)
					{
						value.ObjectState = ObjectState.Unchanged;

						EmployeeCompanies.Add(value);
					}
				}

				// A new collection instance is needed because the setter ignores the same
				// reference; the new instance refreshes the row count and notifies the grid. The
				// returned records are then given display names again.
				EmployeeCompanies = new ObservableCollection<EmployeeCompany>(EmployeeCompanies);

				MapEmployeeCompanyAccesses();
				
				return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        #endregion

        #region Events

        public void RowDoubleClick(EmployeeCompany value)
        {
            // The dialog edits value in place, so a property copy and the old state are kept to
            // undo the edits if the dialog is cancelled or returns nothing.
            var copy = new EmployeeCompany();
            var oldState = value.ObjectState;
            ObjectManipulator.CopyProperties(value, copy);
            var dialogResult = employeeCompanyAccessDialog.ShowEmployeeCompanyAccessDetailDialog(value, Companies, Employees, TelerikTheme, Translation.GetTranslation("Edit EmployeeCompany") ?? "");
            if (dialogResult != null && dialogResult.Response == System.Windows.Forms.DialogResult.OK)
            {
                // Names are refreshed on SelectedEmployeeCompany, not on value.
                MapEmployeeCompanyAccess(SelectedEmployeeCompany);
            }
			else
            {
                ObjectManipulator.CopyProperties(copy, value);
                value.ObjectState = oldState;
            }
        }

		public override void HandleNewEvent()
		{
			var value = new EmployeeCompany();
            // A new row belongs to the current company and is marked Added so that SaveData
            // creates it.
            value.Company = CompanyId;
            value.ObjectState = ObjectState.Added;
            var dialogResult = employeeCompanyAccessDialog.ShowEmployeeCompanyAccessDetailDialog(value, Companies, Employees, TelerikTheme, Translation.GetTranslation("New EmployeeCompany") ?? "");
            // Cancel or a null result discards the row. Otherwise the row gets its display names
            // and is appended, waiting for SaveData.
            if (dialogResult == null || dialogResult.Response == System.Windows.Forms.DialogResult.Cancel)
                return;
            MapEmployeeCompanyAccess(value);
            EmployeeCompanies.Add(value);
        }

        public void EmployeeCompanySelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
           // Called after an employee or company combo box change in the grid, so the selected
           // row's names follow its new ids.
           MapEmployeeCompanyAccess(SelectedEmployeeCompany);
        }

        public override void SetRowCountText()
	    {
			// With more than one row selected the text is "selected/total"; for example, 3 of 10
			// gives "3/10". Otherwise it shows just the total, "10".
			if (SelectedEmployeeCompanies.Count > 1) { RowCountText = SelectedEmployeeCompanies.Count + "/" + EmployeeCompanies.Count; }
			else { RowCountText = EmployeeCompanies.Count.ToString(); }
		}

		#endregion
	}
}
