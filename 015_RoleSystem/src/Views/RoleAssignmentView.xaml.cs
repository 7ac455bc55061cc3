/*
 * Filters the list of available functions by typed text and by the selected role, and translates
 * the page once it has loaded. The constructor attaches the filter to the "avilFuncs" view source.
 * The view model is read lazily from DataContext, and its AvailableRoles change events refresh
 * that view. The key-up and clear handlers also refresh it, so any change of text or role runs the
 * filter again over the list.
 */
using System;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using System.Linq;

using Telerik.Windows.Controls;

using WpfControls.Layout;


using RoleSystem.Models;
using RoleSystem.ViewModels;

using Caliburn.Micro;
using Telerik.Windows.Controls.Primitives;
using Translations.WPF;
using System.Net.Http;

namespace RoleSystem.Views
{
    public partial class RoleAssignmentView : UserControl, ITranslateView
    {
		private CollectionViewSource functionViewSource = null;
        private RoleAssignmentViewModel viewModel = null;

        public RoleAssignmentView()
        {
            InitializeComponent();

            this.Loaded += RoleAssignmentView_Loaded;

            // Reads the view model again whenever DataContext changes, which also subscribes to
            // the new AvailableRoles' PropertyChanged.
            this.DataContextChanged += (o, e) => SetViewModel();

			// With Filter attached, each later View.Refresh call runs OnAvailableFunctionFilter
			// again for the items.
			functionViewSource = (CollectionViewSource)this.Resources["avilFuncs"];
            
			if (functionViewSource != null)
            {
				functionViewSource.Filter += OnAvailableFunctionFilter;
			}
        }

        private void RoleAssignmentView_Loaded(object sender, RoutedEventArgs e)
        {
            // When a view model exists it is given this view as its TranslateView and drives the
            // translation. Otherwise the view translates its own PageGrid.
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            } else
            {
                TranslateNow();
            }
        }

        /// <summary>
        /// Reads DataContext on demand, so handlers that run before DataContextChanged still find
        /// the view model. Every access while the field is null tries the lookup again.
        /// </summary>
        protected RoleAssignmentViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    SetViewModel();
                }
                return viewModel;
            }
        }

        private void SetViewModel()
        {
            viewModel = this.DataContext as RoleAssignmentViewModel;

            if (viewModel?.AvailableRoles != null)
            {
                viewModel.AvailableRoles.PropertyChanged += AvailableRolesPropertyChanged;
            }
        }

        private void AvailableRolesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Choosing a role clears the function selection. The refresh then narrows the list to
            // that role's functions, or widens it again when the role becomes null.
            if (e.PropertyName == "SelectedRole")
            {
                if (ViewModel?.AvailableRoles?.SelectedRole != null)
                {
                    AvailableFunctionsList.SelectedItem = null;
                }
                functionViewSource.View.Refresh();
            }
        }

        private void AvailableFunctionFilterClearClick(object sender, RoutedEventArgs e)
        {
            // No reset happens when the box is empty or holds only whitespace.
            if (!string.IsNullOrWhiteSpace(AvailableFunctionFilter.Text))
            {
                AvailableFunctionFilter.Text = "";
                functionViewSource.View.Refresh();
            }
        }

        public void UnselectAvailableRoles(object sender, RoutedEventArgs e)
        {
            if (ViewModel?.AvailableRoles != null)
            {
                ViewModel.AvailableRoles.SelectedRole = null;
            }
        }

        private void ScrollAvailableRoles(object sender, RoutedEventArgs e)
        {
            if (ViewModel?.AvailableRoles != null)
            {
                ViewModel.AvailableRoles.ScrollSelectedRoleIntoView();
            }
        }

        private void UnselectAvailableFunctions(object sender, RoutedEventArgs e)
        {
            AvailableFunctionsList.SelectedItem = null;
        }

        private void ScrollAvailableFunctions(object sender, RoutedEventArgs e)
        {
            var f = AvailableFunctionsList.SelectedItem;
            if (f != null)
            {
                AvailableFunctionsList.ScrollIntoView(f);
            }
        }

        private void AvailableFunctionFilterKeyUp(object sender, KeyEventArgs e)
        {
			// Refreshes on every key release, so the list follows the text as it is typed.
			functionViewSource.View.Refresh();
		}

        private void OnAvailableFunctionFilter(object sender, FilterEventArgs e)
        {
            var item = e.Item as FunctionModel;

            // With empty text every item is accepted. Otherwise the match is a case-insensitive
            // substring test on Name or Description, with null fields treated as empty. Text "adm"
            // accepts a function named "Admin", while items that are not a FunctionModel are
            // rejected.
            if (string.IsNullOrEmpty(AvailableFunctionFilter.Text))
            {
                e.Accepted = true;
            }
            else
            {
                e.Accepted = item != null &&
                    ((item.Name ?? "").ToLower().Contains(AvailableFunctionFilter.Text.ToLower()) || 
                    (item.Description ?? "").ToLower().Contains(AvailableFunctionFilter.Text.ToLower()));
            }

            // Narrows only items already accepted, keeping one when its ID appears among the
            // selected role's function IDs. So "Admin" matching "adm" is still hidden if the role
            // lacks its ID.
            if (e.Accepted && item != null && ViewModel?.AvailableRoles?.SelectedRole != null)
            {
                // Still filter based on the selected role
                e.Accepted = ViewModel.AvailableRoles.SelectedRole.Functions.Select(f => f.ID).Contains(item.ID);
            }
        }

        public void TranslateNow()
        {
            // Public so the view satisfies ITranslateView; it translates the controls under
            // PageGrid.
            Translations.WPF.WPFFormTranslations.Translate(PageGrid);
        }
    }
}
