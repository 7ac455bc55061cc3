/*
 * Code-behind for the action log grid. The constructor hands the named XAML parts to the
 * WPFGridCommonControl base before calling InitializeGrid. Each selection change copies the
 * selected ActionLog rows into the view model.
 */
using PhoneActionAutomations.Models;
using PhoneActionAutomations.Presentations;
using PhoneActionAutomations.ViewModels;
using System.Collections.Generic;
using Telerik.Windows.Controls.GridView;
using WpfControls;

namespace PhoneActionAutomations.Views
{
    /// <summary>
    /// Interaction logic for ActionLogListView.xaml
    /// </summary>
    public partial class ActionLogListView : WPFGridCommonControl
    {
        /// <summary>
        /// Holds the first DataContext that casts to ActionLogListViewModel; once set, it is never
        /// read from DataContext again.
        /// </summary>
        private ActionLogListViewModel viewModel;
        public ActionLogListView()
        {
            InitializeComponent();
            // These parts are assigned before InitializeGrid so the base grid logic has them in
            // place when it runs.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        public ActionLogListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = this.DataContext as ActionLogListViewModel;
                }
                return viewModel;
            }
        }

        /// <summary>
        /// Does nothing until a view model is available, so selection changes made before the
        /// DataContext is set are not recorded.
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }
            // A new list is built each time, and items that are not ActionLog are skipped. With no
            // rows selected, the view model gets an empty list, not null.
            List<ActionLog> selection = new List<ActionLog>();

            foreach (object item in listGrid.SelectedItems)
            {
                ActionLog log = item as ActionLog;
                if (log == null)
                {
                    continue;
                }
                selection.Add(log);
            }
            ViewModel.SelectedActionLogs = selection;
        }
    }
}
