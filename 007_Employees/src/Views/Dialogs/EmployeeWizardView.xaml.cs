/*
 * Code-behind for an employee setup wizard built on a Telerik RadWizard, with intro, function,
 * location, role and summary pages. It takes its EmployeeWizardViewModel from DataContext on
 * Loaded, and most handlers depend on that field. Grid selections and employee collections are
 * kept in step in both directions. SelectedCellsChanged handlers copy the user's ticks into the
 * selected employees, and the SetData methods rebuild each grid's selection from those employees.
 * Boolean flags stop each rebuild from being treated as user input. Wizard page changes run the
 * matching SetData method, and the first load of each page index translates the view.
 */
using Employees.Presentations;
using Employees.ViewModels.Dialogs;
using RoleSystem.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Wizard;
using Telerik.Windows.Data;
using Translations;
using Translations.WPF;
using WpfControls.Layout;

namespace Employees.Views.Dialogs
{
	/// <summary>
	/// Interaction logic for EmployeeWizardView.xaml
	/// </summary>
	public partial class EmployeeWizardView : UserControl, ITranslateView
    {
        /// <summary>
        /// Assigned only in the Loaded handler from DataContext, so it stays null until then. Some
        /// handlers check it for null and others use it directly.
        /// </summary>
        private EmployeeWizardViewModel viewModel;
        /// <summary>
        /// Maps a wizard page index to whether the view has been translated after that page loaded;
        /// a missing key means not yet.
        /// </summary>
        private Dictionary<int, bool> pagesTranslated = new Dictionary<int, bool>();
        /// <summary>
        /// Matches any character other than a digit, '.' or '-'. For example, "a" matches and "7"
        /// does not.
        /// </summary>
        private readonly Regex _regex = new Regex("[^0-9.-]+"); //regex that matches disallowed text
        /// <summary>
        /// Each of these flags is true while code is changing a grid's selection itself. The paired
        /// SelectedCellsChanged handler or SetData method returns early, so the change it causes is
        /// not written back to the employees.
        /// </summary>
        private bool updatingFunctionLists = false;
        private bool updatingCheckoutLocationList = false;
        private bool updatingSummaryFunctionLists = false;
        private bool updatingLocationLists = false;

        /// <summary>
        /// Record which of the two views (read-only list or editable list) is visible for roles and
        /// for checkout locations, and drive the Edit/Done button captions.
        /// </summary>
        private bool roleModelListInEditMode = false;
        private bool locationListInEditMode = false;

        public EmployeeWizardView()
        {
            InitializeComponent();
            Loaded += EmployeeWizardView_Loaded;
            // Set before navigation so pages that have been visited keep their content and grid
            // selections when the user moves back and forth.
            employeeWizard.IsContentPreserved = true;

            employeeWizard.SelectionChanged += EmployeeWizard_SelectionChanged;
            employeeWizard.PageLoaded += EmployeeWizard_PageLoaded;
            employeeWizard.Finish += EmployeeWizard_Finish;
            employeeWizard.Cancel += EmployeeWizard_Cancel;

            EmployeeListGrid.CurrentCellInfoChanged += EmployeeListGrid_CurrentCellInfoChanged;
            EmployeeListGrid.PreviewKeyUp += EmployeeListGrid_PreviewKeyUp;

            FunctionsListView.Loaded += FunctionsListView_Loaded;
            // LocalizationManager.Manager is a static Telerik setting, so this replaces the
            // manager for every Telerik control in the process, not only this view.
            LocalizationManager.Manager = new CustomLocalizationManager();
        }

        /// <summary>
        /// While a cell is being edited its editor takes the arrow keys. This handler queues a move
        /// in the arrow's direction, then selects the new cell and opens it for editing, so the
        /// user can keep typing cell to cell. Any other key, or no cell in edit mode, returns
        /// before anything is queued.
        /// </summary>
        private void EmployeeListGrid_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (EmployeeListGrid.CurrentCell != null && EmployeeListGrid.CurrentCell.IsInEditMode && e.Key == Key.Down)
            {
                EmployeeListGrid.PendingCommands.Add(RadGridViewCommands.MoveDown);
            }
            else if (EmployeeListGrid.CurrentCell != null && EmployeeListGrid.CurrentCell.IsInEditMode && e.Key == Key.Up)
            {
                EmployeeListGrid.PendingCommands.Add(RadGridViewCommands.MoveUp);
            }
            else if (EmployeeListGrid.CurrentCell != null && EmployeeListGrid.CurrentCell.IsInEditMode && e.Key == Key.Left)
            {
                EmployeeListGrid.PendingCommands.Add(RadGridViewCommands.MoveLeft);
            }
            else if (EmployeeListGrid.CurrentCell != null && EmployeeListGrid.CurrentCell.IsInEditMode && e.Key == Key.Right)
            {
                EmployeeListGrid.PendingCommands.Add(RadGridViewCommands.MoveRight);
            }
            else return;
            // The queue runs in order: move first, then select the cell just reached, then begin
            // editing it. ExecutePendingCommand runs the whole queue.
            EmployeeListGrid.PendingCommands.Add(RadGridViewCommands.SelectCurrentUnit);
            EmployeeListGrid.PendingCommands.Add(RadGridViewCommands.BeginEdit);
            EmployeeListGrid.ExecutePendingCommand();
        }

        /// <summary>
        /// Opens every newly current cell for editing at once. Together with the arrow-key handler
        /// this makes the grid behave like a spreadsheet.
        /// </summary>
        private void EmployeeListGrid_CurrentCellInfoChanged(object sender, GridViewCurrentCellInfoChangedEventArgs e)
        {
            if (EmployeeListGrid != null && EmployeeListGrid.CurrentCell != null)
            {
                EmployeeListGrid.CurrentCell.BeginEdit();
            }
        }

        /// <summary>
        /// Applies an initial case-insensitive "Contains" filter with the value "communicator" to
        /// the Name column of the functions grid.
        /// </summary>
        private void FunctionsListView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var categoryColumn = FunctionsListView.Columns["Name"];

            var descriptor = categoryColumn.ColumnFilterDescriptor;
            // Suspending notifications makes the three filter changes take effect together, so the
            // grid filters once instead of after each assignment.
            descriptor.SuspendNotifications();
            descriptor.FieldFilter.Filter1.Operator = FilterOperator.Contains;
            descriptor.FieldFilter.Filter1.Value = "communicator";
            descriptor.FieldFilter.Filter1.IsCaseSensitive = false;
            descriptor.ResumeNotifications();
        }
        /// <summary>
        /// Only a Yes in the prompt closes the wizard. AllowClose is normally AskForCancel (set in
        /// the Loaded handler); replacing it with an always-true delegate keeps the close path from
        /// asking a second time.
        /// </summary>
        private void EmployeeWizard_Cancel(object sender, NavigationButtonsEventArgs e)
        {
            if (AskForCancel())
            {
                if (viewModel != null)
                {
                    viewModel.AllowClose = () => true;
                }
                viewModel.Close();
            }
        }

        /// <summary>
        /// Returns true only when the user answers Yes. It also serves as the view model's
        /// AllowClose delegate.
        /// </summary>
        protected bool AskForCancel()
        {
            var result = MessageBox.Show(Translation.GetTranslation("Are you sure you want to cancel the wizard?"),
                         Translation.GetTranslation("Employee Wizard"),
                         MessageBoxButton.YesNo,
                         MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Saving happens only through the wizard's Finish event; the view only forwards it to the
        /// view model.
        /// </summary>
        private void EmployeeWizard_Finish(object sender, NavigationButtonsEventArgs e)
        {
            this.viewModel.SaveData();
        }

        /// <summary>
        /// Translates on the first load of each page index, or when the index is stored as false,
        /// then marks it true. Later loads of the same page return at once. TranslateNow translates
        /// the whole PageGrid, not just the loaded page.
        /// </summary>
        private void EmployeeWizard_PageLoaded(object sender, PageEventArgs e)
        {
            if (pagesTranslated.TryGetValue(e.Page.Index, out bool translated))
            {
                if (translated)
                {
                    return;
                }
            }
            TranslateNow();
            pagesTranslated[e.Page.Index] = true;
        }

        private void TextBlock_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true rejects the typed text. For example, "5" or "-" gets
            // through, while "x" or a space is blocked. This checks only each typed chunk, not the
            // field's full text.
            e.Handled = _regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Forwards the click and its arguments unchanged to the view model's file browser logic.
        /// </summary>
        private void RadButton_browse(object sender, RoutedEventArgs e)
        {
            viewModel.Browser(sender, e);
        }

        /// <summary>
        /// Forwards the click and its arguments unchanged to the view model's e-mail setting logic.
        /// </summary>
        private void RadButton_ClickSetEmail(object sender, RoutedEventArgs e)
        {
            viewModel.RadButtonSetEmail(sender, e);
        }

        /// <summary>
        /// Shared Checked handler for the import-type radio buttons. It recomputes all dependent
        /// visibilities each time instead of looking only at the sender. Hidden keeps the controls'
        /// layout space, so the page does not shift when the options change.
        /// </summary>
        private void Rb_Checked(object sender, RoutedEventArgs e)
        {
            if (rb_Importer.IsChecked.GetValueOrDefault())
            {
                btn_Browser.Visibility = Visibility.Visible;
            }
            else
            {
                btn_Browser.Visibility = Visibility.Hidden;
            }

            if (rb_SipExtesion.IsChecked.GetValueOrDefault())
            {
                cb_EmailASloginSip.Visibility = Visibility.Visible;
            }
            else
            {
                cb_EmailASloginSip.Visibility = Visibility.Hidden;
            }

            if (rb_Mobile.IsChecked.GetValueOrDefault())
            {
                cb_EmaileASloginMobile.Visibility = Visibility.Visible;
                cb_MobileASloginMobile.Visibility = Visibility.Visible;
            }
            else
            {
                cb_EmaileASloginMobile.Visibility = Visibility.Hidden;
                cb_MobileASloginMobile.Visibility = Visibility.Hidden;
            }

            if (rb_Importer.IsChecked.GetValueOrDefault())
            {
                btn_Browser.Visibility = Visibility.Visible;
            }
            else
            {
                btn_Browser.Visibility = Visibility.Hidden;
            }
            // Radio buttons can raise Checked before Loaded has set viewModel, so the import type
            // is forwarded only once the view model exists.
            if (viewModel != null)
            {
                viewModel.SetImportType(sender, e);
            }
        }

        /// <summary>
        /// Marked async but awaits nothing, so it runs fully on the UI thread. It links the view
        /// model to this view. Closing is routed through the confirmation prompt, and TranslateView
        /// lets the view model call TranslateNow.
        /// </summary>
        private async void EmployeeWizardView_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel = DataContext as EmployeeWizardViewModel;

            if (viewModel != null)
            {
                viewModel.EmployeeSettings_Loaded(sender, e);
                viewModel.AllowClose = AskForCancel;
                viewModel.TranslateView = this;
            }
        }

        /// <summary>
        /// Applies the user's changes in the location grid to every employee in SelectedEmployees.
        /// For example, with two employees selected, ticking location A adds A to both. A removed
        /// location is taken off an employee only if it is still among the grid's Items and the
        /// employee holds a location with the same ID. The flag stops SetDataForLocationList from
        /// treating these edits as a selection rebuild.
        /// </summary>
        private void CompanyLocationListView_SelectedCellsChanged(object sender, SelectionChangeEventArgs e)
        {
            if (updatingLocationLists)
            {
                return;
            }
            updatingLocationLists = true;
            foreach (Employee employee in viewModel.SelectedEmployees)
            {
                employee.CompanyLocations.AddRange(e.AddedItems.Cast<CompanyLocation>());
                foreach (var item in e.RemovedItems)
                {
                    var removedLoc = (CompanyLocation)item;
                    if (LocationListView.Items.Contains(removedLoc) && employee.CompanyLocations.Any(l => l.ID == removedLoc.ID))
                    {
                        employee.CompanyLocations.Remove(removedLoc);
                    }
                }
            }
            // Rebinding refreshes the grid after the employees' location lists have changed. The
            // flag is cleared only afterwards, so any selection events raised by the rebind are
            // ignored.
            LocationListView.Rebind();
            updatingLocationLists = false;
        }


        /// <summary>
        /// Employees marked NoLogin are left out. If only such employees are selected, or a rebuild
        /// is running, the change is ignored and no employee is touched.
        /// </summary>
        private void FunctionListView_SelectedCellsChanged(object sender, SelectionChangeEventArgs e)
        {
            var selectedEmployees = viewModel.SelectedEmployees.Where(m => !m.NoLogin);
            if (updatingFunctionLists || !selectedEmployees.Any())
            {
                return;
            }
            updatingFunctionLists = true;


            foreach (Employee employee in selectedEmployees)
            {
                // Each added function is appended to every remaining employee. Removal needs both
                // the grid's Items to contain the function and the employee to hold one with the
                // same Id.
                employee.EmployeeFunctions.AddRange(e.AddedItems.Cast<EmployeeFunction>());
                foreach (var item in e.RemovedItems)
                {
                    var removedFunc = (EmployeeFunction)item;
                    if (FunctionsListView.Items.Contains(removedFunc) && employee.EmployeeFunctions.Any(f => f.Id == removedFunc.Id))
                    {
                        employee.EmployeeFunctions.Remove(removedFunc);
                    }
                }
            }
            FunctionsListView.Rebind();
            updatingFunctionLists = false;

        }

        /// <summary>
        /// Handles the editable location list on the summary page. It changes only the single
        /// employee selected in EmployeeSaveListView and does nothing when no employee is selected.
        /// The guard flag is set by UpdateCheckoutLocationListEdit, so selections made during that
        /// rebuild are skipped here.
        /// </summary>
        private void CompnayLocationEditList_SelectedCellsChanged(object sender, SelectionChangeEventArgs e)
        {
            if (updatingCheckoutLocationList)
            {
                return;
            }
            var selectedEmployee = this.EmployeeSaveListView.SelectedItem as Employee;
            if (selectedEmployee == null)
            {
                return;
            }

            var toBeAdded = e.AddedItems.Cast<CompanyLocation>();
            // A removal counts only when the location is still listed in the edit grid and the
            // employee already holds one with the same ID. Removal then matches by ID, so another
            // instance with that ID is also removed.
            var removed = e.RemovedItems.Where(l => CompnayLocationEditList.Items.Contains(l)).Cast<CompanyLocation>();
            removed = removed.Where(l => selectedEmployee.CompanyLocations.Any(cl => cl.ID == l.ID)).Cast<CompanyLocation>();
            selectedEmployee.CompanyLocations.AddRange(toBeAdded);
            selectedEmployee.CompanyLocations.RemoveAll(l => removed.Select(r => r.ID).Contains(l.ID));
            // Replaces the collection with a new copy rather than changing it in place, so
            // bindings to CompanyLocationsFromSelectedEmployee pick up the new contents.
            viewModel.CompanyLocationsFromSelectedEmployee = new ObservableCollection<CompanyLocation>(selectedEmployee.CompanyLocations);
            CompnayLocationEditList.Rebind();
        }

        /// <summary>
        /// Same add and remove rules as the function page, but only for the employee selected in
        /// the summary list. The flag is cleared on the early return too, so a missing selection
        /// cannot leave later updates blocked.
        /// </summary>
        private void SummaryFunctionListView_SelectedCellsChanged(object sender, SelectionChangeEventArgs e)
        {
            if (updatingSummaryFunctionLists)
            {
                return;
            }
            updatingSummaryFunctionLists = true;
            var selectedEmployee = this.EmployeeSaveListView.SelectedItem as Employee;
            if (selectedEmployee == null)
            {
                updatingSummaryFunctionLists = false;
                return;
            }
            selectedEmployee.EmployeeFunctions.AddRange(e.AddedItems.Cast<EmployeeFunction>());
            foreach (var item in e.RemovedItems)
            {
                var removedFunc = (EmployeeFunction)item;
                if (SummaryFunctionsListView.Items.Contains(removedFunc) && selectedEmployee.EmployeeFunctions.Any(f => f.Id == removedFunc.Id))
                {
                    selectedEmployee.EmployeeFunctions.Remove(removedFunc);
                }
            }
            SummaryFunctionsListView.Rebind();
            updatingSummaryFunctionLists = false;
        }

        /// <summary>
        /// A filter change can alter the grid's selection, so the ticks are rebuilt from the
        /// summary employee afterwards.
        /// </summary>
        private void SummaryFunctionsListView_Filtered(object sender, GridViewFilteredEventArgs e)
        {
            this.SetDataForSummaryFunctionList();
        }

        /// <summary>
        /// Rebuilds the summary function grid's ticks from the employee selected in
        /// EmployeeSaveListView. It also narrows the view model's SelectedEmployees to that one
        /// employee.
        /// </summary>
        protected void SetDataForSummaryFunctionList()
        {
            if (updatingSummaryFunctionLists)
            {
                return;
            }
            updatingSummaryFunctionLists = true;
            var selectedEmployee = this.EmployeeSaveListView.SelectedItem as Employee;
            this.viewModel.SelectedEmployees = new List<Employee>() { selectedEmployee };
            this.SummaryFunctionsListView.SelectedItems.Clear();
            if (selectedEmployee != null && selectedEmployee.EmployeeFunctions.Any())
            {
                foreach (EmployeeFunction loc in selectedEmployee.EmployeeFunctions)
                {
                    this.SummaryFunctionsListView.SelectedItems.Add(loc);
                }
            }
            // The property change notice goes out before Rebind so the grid rebinds against the
            // refreshed function list.
            this.viewModel.NotifyOfPropertyChange(() => viewModel.EmployeeFunctions);
            this.SummaryFunctionsListView.Rebind();
            updatingSummaryFunctionLists = false;
        }

        /// <summary>
        /// Selects each of the employee's locations in the edit list while the flag is raised. This
        /// keeps CompnayLocationEditList_SelectedCellsChanged from writing the same locations back.
        /// A null employee or one with no locations leaves the list empty.
        /// </summary>
        private void UpdateCheckoutLocationListEdit(Employee employee)
        {
            updatingCheckoutLocationList = true;
            CompnayLocationEditList.SelectedItems.Clear();
            if (employee != null && employee.CompanyLocations.Any())
            {
                foreach (CompanyLocation loc in employee.CompanyLocations)
                {
                    CompnayLocationEditList.SelectedItems.Add(loc);
                }
            }
            viewModel.NotifyOfPropertyChange(() => viewModel.EmployeeCompanyLocations);
            CompnayLocationEditList.Rebind();
            updatingCheckoutLocationList = false;
        }

        /// <summary>
        /// Switches between the read-only and editable location lists. Entering edit mode fills the
        /// editable list from the employee currently selected in the summary list.
        /// </summary>
        private void LocationListEdit_Click(object sender, RoutedEventArgs e)
        {
            if (locationListInEditMode)
            {
                CheckoutLocationListEdit.Visibility = Visibility.Collapsed;
                CheckoutLocationList.Visibility = Visibility.Visible;

                locationListInEditMode = false;
                LocationListEditButton.Content = Translation.GetTranslation("Edit");
            }
            else
            {
                CheckoutLocationList.Visibility = Visibility.Collapsed;
                CheckoutLocationListEdit.Visibility = Visibility.Visible;

                locationListInEditMode = true;
                LocationListEditButton.Content = Translation.GetTranslation("Done");
                UpdateCheckoutLocationListEdit(EmployeeSaveListView.SelectedItem as Employee);
            }
        }

        /// <summary>
        /// Each click flips the role list between read-only and edit mode.
        /// </summary>
        private void RoleModelListEdit_Click(object sender, RoutedEventArgs e)
        {
            SetRoleModelListEditMode(!roleModelListInEditMode);
        }

        /// <summary>
        /// Carries the selected tab index across when switching views, but only if the other tab
        /// control has that many tabs. For example, index 2 is kept only when the target has at
        /// least 3 tabs; otherwise its own selection stays.
        /// </summary>
        private void SetRoleModelListEditMode(bool setToEditMode)
        {
            if (setToEditMode)
            {
                roleModelListInEditMode = true;
                RoleModelListEditButton.Content = Translation.GetTranslation("Done");
                int currentRoleAssignmentIndex = this.CheckoutRoleListTabs.SelectedIndex;
                if ((currentRoleAssignmentIndex >= 0) && (currentRoleAssignmentIndex < this.CheckoutRoleListEditTabs.Items.Count))
                {
                    this.CheckoutRoleListEditTabs.SelectedIndex = currentRoleAssignmentIndex;
                }
                CheckoutRoleList.Visibility = Visibility.Collapsed;
                CheckoutRoleListEdit.Visibility = Visibility.Visible;
            }
            else
            {
                int currentRoleAssignmentIndex = this.CheckoutRoleListEditTabs.SelectedIndex;
                if ((currentRoleAssignmentIndex >= 0) && (currentRoleAssignmentIndex < this.CheckoutRoleListTabs.Items.Count))
                {
                    this.CheckoutRoleListTabs.SelectedIndex = currentRoleAssignmentIndex;
                }
                CheckoutRoleListEdit.Visibility = Visibility.Collapsed;
                CheckoutRoleList.Visibility = Visibility.Visible;

                roleModelListInEditMode = false;
                RoleModelListEditButton.Content = Translation.GetTranslation("Edit");
            }
        }

        /// <summary>
        /// Both buttons are ignored until the view model has been set in Loaded.
        /// </summary>
        private void AssignButton_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel != null)
            {
                viewModel.Assign();
            }
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel != null)
            {
                viewModel.Remove();
            }
        }

        /// <summary>
        /// A new selection of employees and a filter change on the locations grid both lead to the
        /// same rebuild.
        /// </summary>
        public void EmployeeLocationListView_SelectedCellsChanged(object sender, SelectionChangeEventArgs e)
        {
            SetDataForLocationList();
        }

        private void LocationListView_Filtered(object sender, GridViewFilteredEventArgs e)
        {
            SetDataForLocationList();
        }

        /// <summary>
        /// A new selection of employees and a filter change on the functions grid both lead to the
        /// same rebuild.
        /// </summary>
        public void EmployeeFunctionsListView_SelectedCellsChanged(object sender, SelectionChangeEventArgs e)
        {
            SetDataForFunctionList();
        }

        private void FunctionsListView_Filtered(object sender, GridViewFilteredEventArgs e)
        {
            SetDataForFunctionList();
        }

        /// <summary>
        /// Copies the non-null employees ticked in EmployeeLocationListView into the view model,
        /// then ticks every location any of them holds. The flag stops these ticks from being
        /// written back through CompanyLocationListView_SelectedCellsChanged.
        /// </summary>
        protected void SetDataForLocationList()
        {
            if (updatingLocationLists)
            {
                return;
            }
            updatingLocationLists = true;
            var selectedEmployees = new List<Employee>();
            foreach (Employee employee in EmployeeLocationListView.SelectedItems)
            {
                if (employee != null)
                {
                    selectedEmployees.Add(employee);
                }
            }
            viewModel.SelectedEmployees = selectedEmployees;
            LocationListView.SelectedItems.Clear();
            // Locations are shown when any employee in SelectedEmployees has at least one, and
            // the loop that follows collects the locations of every employee in
            // SelectedEmployees.
            if (viewModel.SelectedEmployees.Any(e => e.CompanyLocations.Any()))
            {
                // For example, if employee X holds A and B and employee Y holds B, then A and B
                // are both shown ticked, even though Y does not hold A.
                List<CompanyLocation> compLocations = viewModel.SelectedEmployees.SelectMany(e => e.CompanyLocations).ToList();
                foreach (CompanyLocation loc in compLocations)
                {
                    LocationListView.SelectedItems.Add(loc);
                }
            }
            viewModel.NotifyOfPropertyChange(() => viewModel.EmployeeCompanyLocations);
            LocationListView.Rebind();
            updatingLocationLists = false;
        }

        /// <summary>
        /// Same rebuild as for locations, but for functions from EmployeeFunctionsListView. NoLogin
        /// employees are included here, although the change handler skips them.
        /// </summary>
        protected void SetDataForFunctionList()
        {
            if (updatingFunctionLists)
            {
                return;
            }
            updatingFunctionLists = true;
            var selectedEmployees = new List<Employee>();
            foreach (Employee employee in EmployeeFunctionsListView.SelectedItems)
            {
                if (employee != null)
                {
                    selectedEmployees.Add(employee);
                }
            }
            viewModel.SelectedEmployees = selectedEmployees;
            FunctionsListView.SelectedItems.Clear();
            if (viewModel.SelectedEmployees.Any(e => e.EmployeeFunctions.Any()))
            {
                List<EmployeeFunction> empFunctions = viewModel.SelectedEmployees.SelectMany(e => e.EmployeeFunctions).ToList();
                foreach (EmployeeFunction func in empFunctions)
                {
                    FunctionsListView.SelectedItems.Add(func);
                }
            }
            viewModel.NotifyOfPropertyChange(() => viewModel.EmployeeFunctions);
            FunctionsListView.Rebind();
            updatingFunctionLists = false;
        }

        /// <summary>
        /// The Excel button passes false and the PDF button passes true. The view model decides the
        /// output from this flag.
        /// </summary>
        private void RadButton_ExportExcel(object sender, RoutedEventArgs e)
        {
            this.viewModel.ExportEmployeesToFile(false);
        }

        private void RadButton_ExportPDF(object sender, RoutedEventArgs e)
        {
            this.viewModel.ExportEmployeesToFile(true);
        }

        private void Grid_SelectedCellsChanged(object sender, SelectionChangeEventArgs e)
        {
            SetDataForRoleAssignment();
        }

        /// <summary>
        /// Unlike the function and location lists, role assignment uses no guard flag. It pushes
        /// the non-null ticked employees into the view model and then calls RoleAssignmentChange.
        /// </summary>
        protected void SetDataForRoleAssignment()
        {
            var selectedEmployees = new List<Employee>();
            foreach (Employee employee in listGridassignemt.SelectedItems)
            {
                if (employee != null)
                {
                    selectedEmployees.Add(employee);
                }
            }
            viewModel.SelectedEmployees = selectedEmployees;
            viewModel.RoleAssignmentChange();
        }

        /// <summary>
        /// The summary employee and locations are set first, so the function list and the role edit
        /// checks below see the new selection. Role editing is turned off and disabled when nothing
        /// is selected or the employee is NoLogin.
        /// </summary>
        private void EmployeeSaveListView_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            SetDataforSelectedSummaryEmployee();
            this.SetDataForSummaryFunctionList();
            if (viewModel.SelectedSummaryEmployee != null && viewModel.SelectedSummaryEmployee.NoLogin && roleModelListInEditMode)
            {
                SetRoleModelListEditMode(false);
            }
            RoleModelListEditButton.IsEnabled = viewModel.SelectedSummaryEmployee != null && !viewModel.SelectedSummaryEmployee.NoLogin;
        }

        /// <summary>
        /// Resets the view model's per-employee collections to match the single employee selected
        /// in the summary list. With no selection, SelectedEmployee becomes null and
        /// SelectedEmployees is emptied.
        /// </summary>
        protected void SetDataforSelectedSummaryEmployee()
        {
            var setEmployee = new Employee();
            var item = this.EmployeeSaveListView.SelectedItem;
            setEmployee = item as Employee;
            viewModel.CompanyLocationsFromSelectedEmployee.Clear();
            viewModel.RoleModelFromSelectedEmployee.Clear();
            if (setEmployee == null)
            {
                viewModel.SelectedEmployee = null;
                viewModel.SelectedEmployees.Clear();
            }
            else
            {
                viewModel.SelectedEmployee = setEmployee;
                viewModel.SelectedEmployees = new List<Employee>() { setEmployee };
                foreach (CompanyLocation loc in setEmployee.CompanyLocations)
                {
                    viewModel.CompanyLocationsFromSelectedEmployee.Add(loc);
                }

                // Each assigned role ID is looked up first in AssignedRolesStore, then in
                // AvailableRolesStore. IDs found in neither store are skipped, so
                // RoleModelFromSelectedEmployee may hold fewer entries than AssignedRoles.
                foreach (int roleId in setEmployee.RoleAssignment.AssignedRoles)
                {
                    var role = setEmployee.RoleAssignment.AssignedRolesStore.Where(r => r.ID == roleId).FirstOrDefault();
                    if (role == null)
                    {
                        role = setEmployee.RoleAssignment.AvailableRolesStore.Where(r => r.ID == roleId).FirstOrDefault();
                    }
                    if (role != null)
                    {
                        viewModel.RoleModelFromSelectedEmployee.Add(role);
                    }
                }
                viewModel.UpdateRoles();

                // The editable location list is refreshed only while it is shown; it is filled
                // again when edit mode is entered.
                if (locationListInEditMode)
                {
                    UpdateCheckoutLocationListEdit(EmployeeSaveListView.SelectedItem as Employee);
                }
            }
        }

        private void RadButton_SendMail(object sender, RoutedEventArgs e)
        {
            viewModel.SendEmail();
        }

        private void RadDateTimePicker_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var item = sender as RadDateTimePicker;
            // Clearing the picker falls back to the current time, so ScheduleMail never receives
            // null here.
            viewModel.ScheduleMail = item.SelectedValue ?? DateTime.Now;
        }

        /// <summary>
        /// Public as part of ITranslateView, so the view model can also trigger it. It translates
        /// everything under PageGrid.
        /// </summary>
        public void TranslateNow()
        {
            WPFFormTranslations.Translate(this.PageGrid);
        }

        /// <summary>
        /// Runs the wizard's own routed navigation commands against the wizard, so the custom Back
        /// and Next buttons move pages the same way the built-in ones do.
        /// </summary>
        private void BackClick(object sender, RoutedEventArgs e)
        {
            var cmd = RadWizardCommands.MoveCurrentToPrevious as RoutedUICommand;
            cmd.Execute(null, employeeWizard);
        }

        private void NextClick(object sender, RoutedEventArgs e)
        { 
            var cmd = RadWizardCommands.MoveCurrentToNext as RoutedUICommand;
            cmd.Execute(null, employeeWizard);
        }

        /// <summary>
        /// Leaving the intro page refreshes the employee count. Entering a configuration page
        /// rebuilds that page's grid selection from the view model's employees.
        /// </summary>
        private void EmployeeWizard_SelectionChanged(object sender, Telerik.Windows.Controls.SelectedPageChangedEventArgs e)
        {
            if (e.OldPage == this.introPage)
            {
                this.viewModel.UpdateNumberOfEmployees();
            }

            if (e.NewPage == this.rolesConfiguration)
            {
                SetDataForRoleAssignment();
            }
            else if (e.NewPage == this.locationsConfiguration)
            {
                this.SetDataForLocationList();
            }
            else if (e.NewPage == this.summaryPage)
            {
                // The checked rows are copied to a list before clearing, then added back, so the
                // summary grid reapplies its current selection. SetDataforSelectedSummaryEmployee
                // is then called directly.
                var checkedItems = this.EmployeeSaveListView.SelectedItems.ToList();
                EmployeeSaveListView.SelectedItems.Clear();
                foreach (var item in checkedItems)
                {
                    EmployeeSaveListView.SelectedItems.Add(item);
                }

                this.SetDataforSelectedSummaryEmployee();
            }
            else if (e.NewPage == this.functionConfiguration)
            {
                this.SetDataForFunctionList();
            }
        }
    }
}
