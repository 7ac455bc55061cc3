/*
 * Code-behind for the employee details screen, which adapts several Telerik grids and tabs and
 * hands data changes to EmployeeDetailsViewModel. The constructor attaches column, filter and
 * keyboard behaviour to the grids. The view model is taken from DataContext on Loaded and cached
 * in a field. The tab and section Loaded handlers read that field, so they rely on Loaded having
 * run first. The delete handlers update the view model's collections themselves and then cancel
 * the grid's own delete, so the view model's collections and ObjectState flags stay the only
 * record of what was removed.
 */
using CommonDTO;
using Employees.Presentations;
using Employees.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WpfControls;
using Translations;
using Translations.WPF;
using WpfControls.Layout;
using WpfControls.Converters;
using System.Windows.Input;
using Caliburn.Micro;
using Serilog.Debugging;
using System.Threading.Tasks;
using CommonDTO.Extensions;

namespace Employees.Views
{
    /// <summary>
    /// Interaction logic for EmployeeDetailsView.xaml
    /// </summary>
    public partial class EmployeeDetailsView : UserControl, ITranslateView
    {
        /// <summary>
        /// Filled from DataContext in EmployeeDetailsView_Loaded and refreshed by each delete
        /// handler; null until then.
        /// </summary>
        EmployeeDetailsViewModel viewModel = null;
        public EmployeeDetailsView()
        {
            InitializeComponent();
            // Assigns Telerik's static localization manager, so every Telerik control in the
            // application uses it, and each new instance of this view replaces it.
            LocalizationManager.Manager = new CustomLocalizationManager();

            Loaded += EmployeeDetailsView_Loaded;
            DataContextChanged += EmployeeDetailsView_DataContextChanged;

            planedActionsGrid.AutoGeneratingColumn += AutoGeneratingColumn;
            wlEmployeesGrid.AutoGeneratingColumn += AutoGeneratingColumn;
            taskFollowers.AutoGeneratingColumn += AutoGeneratingColumn;
            taskFolloweredBy.AutoGeneratingColumn += AutoGeneratingColumn;
            rgv_TaskGroup.AutoGeneratingColumn += AutoGeneratingColumn;
            rgv_CompanyFollowers.AutoGeneratingColumn += AutoGeneratingColumn;
            radGridLocation.AutoGeneratingColumn += AutoGeneratingColumn;
            wlEmployeesGrid.AutoGeneratingColumn += AutoGeneratingColumn;

            // Commit changes when changing location values
            radGridLocation.AddHandler(Telerik.Windows.Controls.RadComboBox.SelectionChangedEvent, new SelectionChangedEventHandler(ComboColumn_OnSelectionChanged));

            // Filters are installed once here, so they apply before any data arrives.
            SetupGridFilters();

            // Open drop down list for the combo bx when typing
            rautocomplete_CompanyFollowers.KeyDown += Combo_KeyDown;
            DepartmentCombo.KeyDown += Combo_KeyDown;
            GeneralTaskGroupCombo.KeyDown += Combo_KeyDown;
            EmployeeCombo.KeyDown += Combo_KeyDown;
            rcb_TaskGroup.KeyDown += Combo_KeyDown;
        }

        /// <summary>
        /// The handler is attached to the grid itself, so sender is radGridLocation. A combo change
        /// that replaces a previous value commits the row edit only when the selected location
        /// still has CompanyLocationId 0. For example, picking a location on a new row whose id is
        /// 0 commits the edit immediately.
        /// </summary>
        private void ComboColumn_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0 && (sender as RadGridView)?.SelectedItem is EmployeeCompanyLocation { CompanyLocationId: 0 })
            {
                (sender as RadGridView)?.CommitEdit();
            }
        }

        void Combo_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is RadComboBox combo && !combo.IsDropDownOpen && e.Key != Key.Return && e.Key != Key.Tab && e.Key != Key.Escape)
            {
                combo.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// The location filter hides rows whose ObjectState is Deleted. This lets
        /// RadGridLocation_Deleting keep deleted locations in the collection without showing them.
        /// </summary>
        private void SetupGridFilters()
        {
            // Show non-deleted items
            FilterDescriptor locationFilter = new FilterDescriptor();
            locationFilter.Member = "ObjectState";
            locationFilter.Operator = FilterOperator.IsNotEqualTo;
            locationFilter.Value = ObjectState.Deleted;
            locationFilter.MemberType = typeof(ObjectState);
            radGridLocation.IsFilteringAllowed = true;
            radGridLocation.FilterDescriptors.Add((locationFilter));

            // Task follower FilterDescriptor
            FilterDescriptor followerFilter = new FilterDescriptor();
            // Rows with a null Name are hidden. The same descriptor instance is added to all four
            // follower grids.
            followerFilter.Member = "Name";
            followerFilter.Operator = FilterOperator.IsNotNull;
            followerFilter.MemberType = typeof(String);

            taskFolloweredBy.IsFilteringAllowed = true;
            taskFolloweredBy.FilterDescriptors.Add(followerFilter);
            taskFollowers.IsFilteringAllowed = true;
            taskFollowers.FilterDescriptors.Add(followerFilter);
            rgv_TaskGroup.IsFilteringAllowed = true;
            rgv_TaskGroup.FilterDescriptors.Add(followerFilter);
            rgv_CompanyFollowers.IsFilteringAllowed = true;
            rgv_CompanyFollowers.FilterDescriptors.Add(followerFilter);
        }

        /// <summary>
        /// The header text comes from the property's DisplayName passed through Translation.
        /// DateTime and DateTime? columns are cast to GridViewDataColumn and bound through
        /// UTCToLocalConverter, so stored UTC values display in local time.
        /// </summary>
        private void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            PropertyDescriptor descriptor = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            e.Column.Header = Translation.GetTranslation(descriptor.DisplayName);

            if (descriptor.PropertyType.Equals(typeof(DateTime)) || descriptor.PropertyType.Equals(typeof(DateTime?)))
            {
                GridViewDataColumn column = (GridViewDataColumn)e.Column;
                UTCToLocalConverter converter = new UTCToLocalConverter();
                column.DataMemberBinding.Converter = converter;
                e.Column = column;
            }
        }

        /// <summary>
        /// This only reaches the cached field, so it does nothing until Loaded has set the view
        /// model.
        /// </summary>
        private void EmployeeDetailsView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (viewModel != null)
            {
                viewModel.TranslateView = this;
            }
        }
        public void onLoad(object sender, RoutedEventArgs e)
        {
            viewModel.OnViewLoaded(sender, e);
        }

        /// <summary>
        /// The view model loads the employee first, because the company comparison below reads
        /// viewModel.Employee. When the access company differs from the employee's company, the
        /// task group and company follower controls are set to Hidden, which keeps their layout
        /// space.
        /// </summary>
        public void Employee_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel.OnEmployeeViewLoaded();

            if (!viewModel.AccessUserCompanyID.Equals(viewModel.Employee.Company))
            {
                lbl_TaskGroup.Visibility = Visibility.Hidden;
                rcb_TaskGroup.Visibility = Visibility.Hidden;
                btn_TaskGroup.Visibility = Visibility.Hidden;
                rgv_TaskGroup.Visibility = Visibility.Hidden;
                lbl_CompanyFollowers.Visibility = Visibility.Hidden;
                rautocomplete_CompanyFollowers.Visibility = Visibility.Hidden;
                btn_CompanyFollowers.Visibility = Visibility.Hidden;
                rgv_CompanyFollowers.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// The tab is collapsed when task setup access is denied; otherwise it is shown and the
        /// view model loads its data.
        /// </summary>
        private void TaskSettings_Loaded(object sender, RoutedEventArgs e)
        {
            var tabItem = sender as RadTabItem;
            if (!viewModel.AccessTaskSetupSettings)
            {
                tabItem.Visibility = Visibility.Collapsed;
            }
            else
            {
                tabItem.Visibility = Visibility.Visible;
                viewModel.OnTaskSettings_Load(sender, e);
            }
        }

        /// <summary>
        /// Uses the same pattern as the task settings tab, gated on company location access.
        /// </summary>
        private void Locatons_Loaded(object sender, RoutedEventArgs e)
        {
            var tabItem = sender as RadTabItem;
            if (!viewModel.AccessCompanyLocation)
            {
                tabItem.Visibility = Visibility.Collapsed;
            }
            else
            {
                tabItem.Visibility = Visibility.Visible;
                viewModel.OnLocations_Load(sender, e);
            }
        }

        private void EmployeeInformation_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel.OnWlUsers_Load(sender, e);
        }

        /// <summary>
        /// TranslateNow runs even when DataContext is not an EmployeeDetailsViewModel.
        /// </summary>
        private void EmployeeDetailsView_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel = this.DataContext as EmployeeDetailsViewModel;
            if (viewModel != null)
            {
                viewModel.TranslateView = this;
            }

            TranslateNow();
        }

        /// <summary>
        /// The follower deleting handlers below share one pattern. Each marks the items Deleted,
        /// removes them from the view model's collection and passes them to the view model in one
        /// list. Setting Cancel stops the grid from also trying to remove rows that are already
        /// gone.
        /// </summary>
        private void employeeTaskFollowers_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            viewModel = this.DataContext as EmployeeDetailsViewModel;
            List<EmployeeTaskFollowers> employeeTaskFollowers = new List<EmployeeTaskFollowers>();
            // The items are copied to a list before the loop changes the bound collection.
            e.Items.Cast<EmployeeTaskFollowers>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                viewModel.EmployeeTaskFollowers.Remove(m);
                employeeTaskFollowers.Add(m);
            });
            viewModel.DeletTaskFollowers(employeeTaskFollowers);
            e.Cancel = true;
        }

        private void taskGroupFollowers_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            viewModel = this.DataContext as EmployeeDetailsViewModel;
            List<TaskGroupFollower> taskGroupFollowers = new List<TaskGroupFollower>();
            e.Items.Cast<TaskGroupFollower>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                viewModel.TaskGroupFollowers.Remove(m);
                taskGroupFollowers.Add(m);
            });
            viewModel.DeleteTaskGroupFollowers(taskGroupFollowers);
            e.Cancel = true;
        }

        private void companyFollower_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            viewModel = this.DataContext as EmployeeDetailsViewModel;
            List<CompanyFollowers> companyFollowers = new List<CompanyFollowers>();
            e.Items.Cast<CompanyFollowers>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                viewModel.CompanyFollowers.Remove(m);
                companyFollowers.Add(m);
            });
            viewModel.DeleteCompanyFollowers(companyFollowers);
            e.Cancel = true;
        }

        private async void event_Deleted(object sender, GridViewDeletingEventArgs e)
        {
            // An async void handler returns to the grid at its first await, so Cancel has to be
            // set before that point to take effect. Items that are not Event instances are added
            // as null.
            e.Cancel = true;
            viewModel = this.DataContext as EmployeeDetailsViewModel;
            List<Event> eventList = new List<Event>();

            foreach (var EventDataGrid in e.Items)
            {
                eventList.Add(EventDataGrid as Event);
            }
            await viewModel.DeleteEvents(eventList);
        }

        private void radGridLocation_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+N with either Control key adds a new location row through the view model.
            if (Keyboard.IsKeyDown(Key.N) && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                viewModel.NewCompanyLocation();
            }
        }


        private void RadGridLocation_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // The grid's built-in new row is cancelled so that new locations come only from the
            // view model.
            e.Cancel = true;
            viewModel.NewCompanyLocation();
        }

        private void RadGridLocation_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            var companyLocations = e.Items.Cast<EmployeeCompanyLocation>();

            foreach (var location in companyLocations)
            {
                viewModel.EmployeeLocations.Remove(location);

                // A location that was never saved (Added) is simply dropped. A saved location is
                // re-added marked Deleted so it remains in the collection for saving, and the
                // ObjectState filter hides it. For example, removing one new and one existing row
                // leaves only the existing row, flagged Deleted.
                if (location.ObjectState != ObjectState.Added)
                {
                    location.ObjectState = ObjectState.Deleted;
                    viewModel.EmployeeLocations.Add(location);
                }
            }

            // Cancelled because the collection has already been adjusted above.
            e.Cancel = true;
        }

        public void TranslateNow()
        {
            // Translates PageGrid, the root grid, so every labelled element in the view is
            // covered.
            Translations.WPF.WPFFormTranslations.Translate(PageGrid);
        }
    }
}
