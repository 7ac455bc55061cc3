/*
 * Code-behind for a grid of password reset schedules linked to an IdentityResetViewModel. When the
 * DataContext changes, the view registers itself with the view model for layout, export,
 * translation and expansion, and listens for its property changes. Selected rows are copied into
 * the view model. Buttons show or hide every column except two fixed ones. On load, a pending
 * layout is applied once and the view model is told the view is ready.
 */
using IdentityWPF.DTO;
using IdentityWPF.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace IdentityWPF.Views
{
    /// <summary>
    /// Interaction logic for IdentityResetView.xaml
    /// </summary>
    public partial class IdentityResetView : WpfControls.WPFGridCommonControl
    {
        private IdentityResetViewModel viewModel = null;
        public IdentityResetView()
        {
            InitializeComponent();

            // Only the context menu and grid are handed to the base class here, unlike the sibling
            // views that also pass a column chooser and filter box.
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;

            InitializeGrid();
        }
        public override void Grid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewModel = this.DataContext as IdentityResetViewModel;
            if (viewModel != null)
            {
                // The view model calls back through these references, so they are set as soon as
                // it arrives.
                viewModel.LayoutView = this;
                viewModel.ExportView = this;
                viewModel.TranslateView = this;
                viewModel.ExpandView = this;
                viewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            }
        }
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (viewModel == null)
                return;
            // The list is rebuilt on each change, so SelectedReset always holds the full current
            // selection; items of other types are ignored.
            List<PasswordResetSchedule> selectedClientSecrets = new List<PasswordResetSchedule>();
            foreach (var item in this.listGrid.SelectedItems)
            {
                if (item is PasswordResetSchedule passwordReset)
                {
                    selectedClientSecrets.Add(passwordReset);
                }
            }
            viewModel.SelectedReset = selectedClientSecrets;
        }
        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the ExpandGroups change is handled, and any other property name is ignored.
            if (e.PropertyName == "ExpandGroups")
            {
                // DataContext is read again here rather than trusting the cached field, and the
                // method exits if it is not this view model type.
                viewModel = this.DataContext as IdentityResetViewModel;
                if (viewModel == null)
                {
                    return;
                }

                this.SetExpanded(viewModel.ExpandGroups);
            }
        }

        private void btnCloseColumnChooser_Click(object sender, RoutedEventArgs e)
        {
            HideColumnChooser();
        }

        private void btnSelectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            foreach (var column in listGrid.Columns)
            {
                // These two columns are skipped by both bulk buttons, so they keep their current
                // visibility.
                if (column.UniqueName == "ObjectStateImage" || column.UniqueName == "ToggleRowDetails")
                {
                    continue;
                }
                ShowColumn(column);
            }
        }

        private void btnUnselectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            foreach (var column in listGrid.Columns)
            {
                if (column.UniqueName == "ObjectStateImage" || column.UniqueName == "ToggleRowDetails")
                {
                    continue;
                }
                HideColumn(column);
            }
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // The base load runs first, before the layout is applied.
            base.Grid_Loaded(sender, e);
            if (Layout != null)
            {
                SetLayout(Layout);
                // Clearing the layout after use stops it from being applied again when the grid
                // loads again.
                Layout = null;
            }

            viewModel.ViewLoaded();
        }
    }
}
