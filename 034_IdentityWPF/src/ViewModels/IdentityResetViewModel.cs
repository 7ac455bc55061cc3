/*
 * Shows password reset schedules for the active employees of the current company. LoadData gets
 * the employees from the ERP company client and asks IIdentityResetService for the schedules of
 * their IDs. It copies each employee's name onto that employee's schedules and publishes the
 * result as PasswordResetSchedules. The list ends up grouped in the order the employees were
 * returned. Schedules whose EmployeeID matches no returned employee are left out.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.CompanyAPI;
using Caliburn.Micro;
using ErpService.Contracts.DTO;
using IdentityWPF.DTO;
using IdentityWPF.Services.Interfaces;
using Microsoft.Extensions.Configuration;
using WpfControls;

namespace IdentityWPF.ViewModels
{
    public class IdentityResetViewModel : CommonListViewModel
    {
        private readonly IIdentityResetService identityResetService;
        private readonly IERPCompanyClient companyClient;
        /// <summary>
        /// Filled from the view; LoadData does not read it.
        /// </summary>
        private List<PasswordResetSchedule> selectedReset;
        private ObservableCollection<PasswordResetSchedule> passwordResetSchedules = new ObservableCollection<PasswordResetSchedule>();
        private List<PasswordResetSchedule> schedules = new List<PasswordResetSchedule>();
        private List<int> employeeIds = new List<int>();

        public IdentityResetViewModel(IEventAggregator eventAggregator, IConfiguration configuration, 
            IIdentityResetService identityResetService, IERPCompanyClient companyClient) : base(configuration, eventAggregator)
        {
            this.identityResetService = identityResetService;
            this.companyClient = companyClient;
        }

        public ObservableCollection<PasswordResetSchedule> PasswordResetSchedules
        {
            get => passwordResetSchedules;
            set
            {
                if (value == passwordResetSchedules) return;
                passwordResetSchedules = value;
                NotifyOfPropertyChange(() => PasswordResetSchedules);
            }
        }

        public List<PasswordResetSchedule> SelectedReset
        {
            get => selectedReset;
            set
            {
                if (value == selectedReset) return;
                selectedReset = value;
                NotifyOfPropertyChange(() => SelectedReset);
            }
        }

        public virtual List<PasswordResetSchedule> Schedules
        {
            get => schedules;
            set
            {
                if (value == schedules) return;
                schedules = value;
                NotifyOfPropertyChange(() => Schedules);
            }
        }

        public virtual List<int> EmployeeIds
        {
            get => employeeIds;
            set
            {
                if (value == employeeIds) return;
                employeeIds = value;
                NotifyOfPropertyChange(() => EmployeeIds);
            }
        }

        public override async Task LoadData()
        {
   
            try
            {
                ShowBusyIndicator = true;
                List<EmployeeDTO> allCurrentEmployees = await companyClient.GetActiveEmployees(CompanyId);
                // Pairs each ID with its name for the join below; an employee returned twice would
                // have its schedules added twice.
                List<Tuple<int, string>> employeeNamesAndId = new List<Tuple<int, string>>();
                foreach (EmployeeDTO employee in allCurrentEmployees)
                {
                    employeeNamesAndId.Add(new Tuple<int, string>(employee.ID, employee.Name));
                }
                EmployeeIds = allCurrentEmployees.Select(x => x.ID).ToList();
                // Assigned to the field, bypassing the Schedules setter, so no Schedules change
                // notification is raised here.
                schedules = await identityResetService.GetResetSchedules(EmployeeIds);
                var fullSchedules = new List<PasswordResetSchedule>();
                if (schedules != null)
                {
                    // The outer loop runs over employees and filters all schedules for each one.
                    // For example, employees 3 (A) and 5 (B) with schedules for 5, 3 and 9 give
                    // 3/A then 5/B, and the schedule for 9 is dropped.
                    foreach (Tuple<int, string> item in employeeNamesAndId)
                    {
                        List<PasswordResetSchedule> sche = schedules.Where(x => x.EmployeeID == item.Item1).ToList();
                        if (sche != null)
                        {
                            foreach (PasswordResetSchedule oneSchedule in sche)
                            {
                                // The name is written onto the service's own schedule objects,
                                // which are then shown.
                                oneSchedule.Name = item.Item2;
                                fullSchedules.Add(oneSchedule);                                
                            }
                        }                        
                    }

                    schedules = new List<PasswordResetSchedule>();
                    schedules = fullSchedules;
                }

                // Schedules is null only when the service returned null; the grid then keeps its
                // previous contents.
                if (Schedules == null) { ShowBusyIndicator = false; return; }
                PasswordResetSchedules =
                    new ObservableCollection<PasswordResetSchedule>(schedules);
            }
            finally
            {
                // There is no catch, so errors from either client reach the caller once the busy
                // flag is cleared.
                ShowBusyIndicator = false;
            }
        }
    }
}
