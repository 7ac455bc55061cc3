/*
 * Lists employees that IIdentityEmployeeService returns as active, not closed and not in identity
 * for the current WloperatorId and an optional company, and exports that set to a CSV file.
 * LoadData and the CSV export both call UpdateFilters first, which rebuilds SearchCompany from the
 * inherited Filters entries. So the company filter comes from Filters, not from whatever was last
 * assigned to SearchCompany. LoadData lets service or parse errors propagate, while the export
 * handler catches them and shows a message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Caliburn.Micro;
using Events;
using IdentityWPF.Presentations;
using IdentityWPF.Services.Interfaces;
using Microsoft.Extensions.Configuration;
using WpfControls;

namespace IdentityWPF.ViewModels
{
    public class IdentityEmployeeNotMigratedViewModel : CommonListViewModel
    {
        private readonly IIdentityEmployeeService identityEmployeeService;
        private EmployeeWithCompany selectedEmployee;
        /// <summary>
        /// Null means no company filter; UpdateFilters overwrites it before each load or export.
        /// </summary>
        private int? searchCompany;
        

        private ObservableCollection<EmployeeWithCompany> employees = new ObservableCollection<EmployeeWithCompany>();
        private List<EmployeeWithCompany> selectedEmployees = new List<EmployeeWithCompany>();


        public IdentityEmployeeNotMigratedViewModel(IConfiguration configuration, IEventAggregator eventAggregator,
            IIdentityEmployeeService identityEmployeeService) : base(configuration,
            eventAggregator)
        {
            this.identityEmployeeService = identityEmployeeService;
        }
                
        public int? SearchCompany
        {
            get => searchCompany;
            set
            {
                if (value == searchCompany) return;
                searchCompany = value;
                NotifyOfPropertyChange(() => SearchCompany);
            }
        }

        public ObservableCollection<EmployeeWithCompany> Employees
        {
            get => employees;
            set
            {
                if (value == employees) return;
                employees = value;
                NotifyOfPropertyChange(() => Employees);
            }
        }

        public EmployeeWithCompany SelectedEmployee
        {
            get => selectedEmployee;
            set
            {
                if (value == selectedEmployee) return;
                selectedEmployee = value;
                NotifyOfPropertyChange(() => SelectedEmployee);
            }
        }

        public List<EmployeeWithCompany> SelectedEmployees
        {
            get => selectedEmployees;
            set
            {
                if (value == selectedEmployees) return;
                selectedEmployees = value;
                NotifyOfPropertyChange(() => SelectedEmployees);
            }
        }


        /// <summary>
        /// async void because it is an event handler; an exception in the export is caught here and
        /// shown to the user.
        /// </summary>
        public override async void Handle(ExportDataEvent message)
        {
            

            // Only the CSV format is handled; any other format leaves the handler without doing
            // anything.
            if (message.ExportFormat == Events.Enums.ExportDataFormat.CSV)
            {
                var dialog = new SaveFileDialog();
                dialog.Filter = "CSV files (*.csv)|*.csv";
                dialog.FilterIndex = 0;
                dialog.RestoreDirectory = true;
                // The suggested name is built from the operator id; for example, operator 12 gives
                // NotMigrated_12.
                dialog.FileName = $"NotMigrated_{WloperatorId}";
                var saveResult = dialog.ShowDialog();
                // Cancelling returns before the busy indicator is set, so no state changes.
                if (saveResult != DialogResult.OK)
                {
                    return;
                }
                try
                { 
                    ShowBusyIndicator = true;
                    UpdateFilters();
                    // A null response writes no file and shows the user no message.
                    MemoryStream response = await identityEmployeeService.ExportActiveEmployeesNotClosedNotInIdentity(WloperatorId, SearchCompany);
                    if (response != null)
                    {
                        // FileMode.Create truncates an existing file picked in the dialog.
                        using (FileStream file = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write,
                                FileShare.ReadWrite))
                        {
                            // ToArray copies the whole stream regardless of its Position, so a
                            // stream left at its end still writes all its bytes.
                            byte[] bytes = response.ToArray();
                            file.Write(bytes, 0, bytes.Length);
                            file.Close();
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    // Catches int.Parse failures from UpdateFilters as well as service and file
                    // errors.
                    MessageBox.Show(ex.Message, "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    ShowBusyIndicator = false;
                }

                return;

                
            }

        }

        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                StartTime = Environment.TickCount;
                // Filters are applied before the call; an exception here or from the service
                // propagates after the finally block has cleared the busy flag and recorded the
                // time.
                UpdateFilters();
                var response = await identityEmployeeService.GetActiveEmployeesNotClosedNotInIdentity(WloperatorId, SearchCompany);
                Employees = new ObservableCollection<EmployeeWithCompany>(response);
            }
            finally
            {
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                // Set in finally, so it is cleared even when the load failed.
                IsFirstLoad = false;
            }
        }

        private void UpdateFilters()
        {
            // Resetting first leaves the search unfiltered when Filters has no CompanyId entry.
            SearchCompany = null;
            foreach (var f in Filters)
            {
                // If several CompanyId entries exist, the last one wins, and only its first value
                // is used: values "7" and "9" give 7. A non-numeric value makes int.Parse throw
                // FormatException.
                if (f.Key == "CompanyId")
                {
                    if (!f.Value.Any())
                    {
                        SearchCompany = null;
                    }
                    else
                    {
                        SearchCompany = int.Parse(f.Value.FirstOrDefault());
                    }
                }
            }
            
           
        }

    }
}
