/*
 * Code-behind for the extension status grid. The constructor hands the named XAML controls to the
 * WPFGridCommonControl base and then runs InitializeGrid. Grid selection changes are pushed into
 * the view model as a fresh list.
 */
using ExtensionStatus.ViewModels;
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;

namespace ExtensionStatus.Views
{
    /// <summary>
    /// Interaction logic for ExtensionStatusListView.xaml
    /// </summary>
    public partial class ExtensionStatusListView : WPFGridCommonControl
    {
        #region fields

        ExtensionStatusListViewModel viewModel;
        #endregion

        #region properties

        /// <summary>
        /// Cached on the first read that finds a matching DataContext. A different view model set
        /// as DataContext later is not picked up.
        /// </summary>
        public ExtensionStatusListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as ExtensionStatusListViewModel;
                }

                return viewModel;
            }
        }

        #endregion

        public ExtensionStatusListView() : base()
        {
            InitializeComponent();
            // InitializeComponent must run first because it creates these named fields.
            // InitializeGrid runs last, after every control has been handed to the base.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        #region events
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // A new list is built every time, so the view model's reference check always sees a
            // change and recomputes the row count. Selected items that are not ExtensionStatus
            // rows are skipped.
            List<ExtensionStatus.Presentation.ExtensionStatus> selectedExtensionStatuses = new List<ExtensionStatus.Presentation.ExtensionStatus>();
            foreach (var item in listGrid.SelectedItems)
            {
                ExtensionStatus.Presentation.ExtensionStatus extensionStatus = item as ExtensionStatus.Presentation.ExtensionStatus;
                if (extensionStatus == null)
                {
                    continue;
                }

                selectedExtensionStatuses.Add(extensionStatus);
            }

            ViewModel.SelectedExtensionStatuses = selectedExtensionStatuses;
        }
        #endregion
    }
}
