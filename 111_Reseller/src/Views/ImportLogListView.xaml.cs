using Caliburn.Micro;
using Events.Reseller;
using Reseller.Presentations;
using Reseller.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridViewExport;
using Telerik.Windows.Data;
using WpfControls;
using WpfControls.Layout;

namespace Reseller.Views
{
    /// <summary>
    /// Interaction logic for ImportLogListView.xaml
    /// </summary>
    public partial class ImportLogListView : WPFGridCommonControl
    {
        /// <summary>
        /// Cached on first read of ViewModel; once set, a later DataContext change does not replace
        /// it.
        /// </summary>
        private ResellerViewModel? viewModel;

        public ResellerViewModel? ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as ResellerViewModel;
                }
                return viewModel;
            }
        }

        public ImportLogListView()
        {
            InitializeComponent();

            /*
             This can't be done in the base class 
             because they after it fails to set the value on initialization in the derived user control
             setting the value in the derived class, we know that the control initialized correctly and Telerik finds the button correctly
            */
            ContextMenus = GridContextMenu;
            // These must be assigned before InitializeGrid, which works on the grid, filter and
            // column chooser set here.
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            TxtFilter = txtFilter;
            
            //EventAggregator accesses the grid from subscribed functions
            InitializeGrid();
        }

        #region overrides
        public override void Grid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            base.Grid_DataContextChanged(sender, e);
            // Each DataContext change to a ResellerViewModel adds this view again, so the list can
            // hold the same view more than once.
            if (ViewModel != null)
            {
                ViewModel.TranslateViews.Add(this);
            }
        }

        /// <summary>
        /// Rebuilds the whole selection on each change and keeps only ImportLog rows; renormalize
        /// acts on this list.
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null) { return; }
            List<ImportLog> selection = new List<ImportLog>();
            foreach (var row in listGrid.SelectedItems)
            {
                if (!(row is ImportLog importLog))
                {
                    continue;
                }
                selection.Add(importLog);
            }
            ViewModel.SelectedImportLogs = selection;
        }

        public override void ViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ExpandGroups")
            {
                SetExpanded(ViewModel.ExpandGroups);
            }
        }
        /// <summary>
        /// This event is called after loading.
        /// The layout will be set after the grid is loaded. 
        /// It is necessary to do this here otherwise some of the title fields are not translated.
        /// </summary>
        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);

            // A pending layout is applied once and then cleared, so a later Loaded does not
            // reapply it.
            if (Layout != null)
            {
                SetLayout(Layout);
                Layout = null;
            }

            // The view model is told after the layout is in place.
            ViewModel.ViewLoaded();
        }

        /// <summary>
        /// The single menu entry's Id must match the case in GridContextMenu_ItemClick.
        /// </summary>
        public override void InitializeRowContextMenuItems()
        {
            ObservableCollection<ContextMenuItem> items = new();
            items.Add(new ContextMenuItem() { Id = "ReNormalize", OriginalText = "Renormalize Import" });
            RowContextMenuItems = items;
        }

        public override void GridContextMenu_ItemClick(object? sender, RadRoutedEventArgs e)
        {
            base.GridContextMenu_ItemClick(sender, e);
            if (!(e.OriginalSource is RadMenuItem menuItem)) return;
            ContextMenuItem? contextItem = menuItem.DataContext as ContextMenuItem;
            // The Id decides the action; unknown Ids do nothing.
            switch (contextItem.Id)
            {
                case "ReNormalize":
                    // Renormalizes the logs last stored in SelectedImportLogs.
                    ViewModel.ReNormalizeImportLog();
                    break;
            }
        }


        #endregion
    }
}
