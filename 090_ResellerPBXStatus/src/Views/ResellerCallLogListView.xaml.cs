/*
 * Code-behind for the call log grid. The constructor hands the XAML-named grid, context menu,
 * column chooser, column list and filter box to WPFGridCommonControl and then initialises the
 * grid. Each cell-selection change rebuilds the list of selected LorvaNoCallLog rows and pushes it
 * to ResellerCallLogListViewModel.
 */
namespace ResellerPBXStatus.Views
{
    #region using

    using ResellerPBXStatus.Presentations;
    using ResellerPBXStatus.ViewModels;

    using System.Collections.Generic;
    using System.Windows.Controls;

    using Telerik.Windows.Controls.GridView;

    using WpfControls;
    using WpfControls.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for ResellerCallLogListView.xaml
    /// </summary>
    public partial class ResellerCallLogListView : WPFGridCommonControl
    {
        private ResellerCallLogListViewModel viewModel;

        /// <summary>
        /// The DataContext is cast once and the cast is retried only while the cache is still null.
        /// After a successful cast, a later DataContext change is not seen here.
        /// </summary>
        public ResellerCallLogListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as ResellerCallLogListViewModel;
                }

                return this.viewModel;
            }
        }

        public ResellerCallLogListView()
        {
            // InitializeComponent must run first so the named elements exist before they are
            // assigned and InitializeGrid uses them.
            this.InitializeComponent();
            this.ContextMenus = this.GridContextMenu;
            this.GridView = this.listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.ColumnListView = this.columnList;
            this.TxtFilter = this.txtFilter;
            this.InitializeGrid();
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (this.ViewModel == null)
            {
                return;
            }

            // Get selected rows in current datatable
            List<LorvaNoCallLog> dgCalllogs = new List<LorvaNoCallLog>();
            // Grid items that are not LorvaNoCallLog are skipped, so the list contains only call
            // logs.
            foreach (var row in this.listGrid.SelectedItems)
            {
                var dg = row as LorvaNoCallLog;
                if (dg == null)
                {
                    continue;
                }

                dgCalllogs.Add(dg);
            }

            // A new list is assigned each time, so the view model's reference check always counts
            // it as a change and the row count text is refreshed.
            this.ViewModel.SelectedCallLogs = dgCalllogs;
        }
    }
}
