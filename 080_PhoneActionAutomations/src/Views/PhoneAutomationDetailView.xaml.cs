/*
 * Code-behind for editing a phone automation's extensions and actions. Deleting rows in either
 * grid marks each row Deleted and removes it from the view model's collection. Selection changes
 * raised inside the extensions and actions elements write the chosen extension number or action
 * type into the view model's currently selected row.
 */
using PhoneActionAutomations.Models;
using PhoneActionAutomations.Presentations;
using PhoneActionAutomations.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls.Layout;

namespace PhoneActionAutomations.Views
{
    /// <summary>
    /// Interaction logic for PhoneAutomationDetailView.xaml
    /// </summary>
    public partial class PhoneAutomationDetailView : UserControl
    {
        private PhoneAutomationDetailViewModel viewModel;
        public PhoneAutomationDetailView()
        {
            InitializeComponent();
            // Registered as routed handlers, so SelectionChanged raised by these elements or by
            // any selector inside them reaches these methods.
            extensions.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnEmployeeExtensionSelectionChanged));
            actions.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnActionSelectionChanged));
        }

        public PhoneAutomationDetailViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = this.DataContext as PhoneAutomationDetailViewModel;
                }
                return viewModel;
            }
        }

        /// <summary>
        /// ToList copies the deleted items before removal, so the view model collection can change
        /// safely. Each item is flagged Deleted before it is removed.
        /// </summary>
        private void extensions_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<PhoneAutomationExtension>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                ViewModel.Extensions.Remove(m);
            });
        }

        private void actions_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<PhoneAutomationAction>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                ViewModel.Actions.Remove(m);
            });
        }

        /// <summary>
        /// Ignored when there is no selected row, when the change only removes items, or when the
        /// added item is not an EmployeeExtension; only the first added item is used.
        /// </summary>
        private void OnEmployeeExtensionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel?.SelectedExtension == null)
            {
                return;
            }
            if (e.AddedItems.Count == 0)
            {
                return;
            }
            EmployeeExtension selection = e.AddedItems[0] as EmployeeExtension;
            if (selection == null)
            {
                return;
            }
            ViewModel.SelectedExtension.Extension = selection.Number;
        }

        private void OnActionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel?.SelectedAction == null)
            {
                return;
            }
            if (e.AddedItems.Count == 0)
            {
                return;
            }
            // The added item is parsed through its ToString text, so both an ActionType value and
            // its name are accepted. Text that does not parse leaves the action unchanged.
            if (!Enum.TryParse(e.AddedItems[0].ToString(), out PhoneActionsHandler.Contracts.Enums.ActionType selection))
            {
                return;
            }
            ViewModel.SelectedAction.ActionType = selection;
        }
    }
}
