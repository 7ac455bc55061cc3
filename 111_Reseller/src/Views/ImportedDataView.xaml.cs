using Caliburn.Micro;
using Events.Reseller;
using Reseller.Models;
using Reseller.Presentations;
using Reseller.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ColumnChooser;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridViewExport;
using Telerik.Windows.Data;
using WpfControls;
using WpfControls.Layout;

namespace Reseller.Views
{
    /// <summary>
    /// Interaction logic for ImportedDataView.xaml
    /// </summary>
    public partial class ImportedDataView : WPFGridCommonControl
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

        public ImportedDataView()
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
        /// Rebuilds the whole selection on each change and keeps only Imported_LorvaNo rows; the view
        /// model reads this list when showing history.
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null) { return; }
            List<Imported_LorvaNo> selection = new List<Imported_LorvaNo>();
            foreach (var row in listGrid.SelectedItems)
            {
                if (!(row is Imported_LorvaNo import))
                {
                    continue;
                }
                selection.Add(import);
            }
            ViewModel.SelectedImportRows = selection;
        }

        public override void ViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ExpandGroups")
            {
                if (ViewModel == null) return;
                SetExpanded(ViewModel.ExpandGroups);
            }
        }

        /// <summary>
        /// The row menu offers a single entry; its Id must match the case in
        /// GridContextMenu_ItemClick.
        /// </summary>
        public override void InitializeRowContextMenuItems()
        {
            ObservableCollection<ContextMenuItem> items = new();
            items.Add(new ContextMenuItem() { Id = "ShowHistory", OriginalText = "History"});
            RowContextMenuItems = items;
        }
		public override void GridContextMenu_ItemClick(object? sender, RadRoutedEventArgs e)
		{
			// The base handler runs first; items without a ContextMenuItem DataContext are then
			// skipped.
			base.GridContextMenu_ItemClick(sender, e);
			if (!(e.OriginalSource is RadMenuItem menuItem)) { return; }
			if (!(menuItem.DataContext is ContextMenuItem contextItem)) { return; }

			switch (contextItem.Id)
			{
				case "ShowHistory":
					// History is shown for the rows last stored in SelectedImportRows.
					ViewModel.ShowImportHistory();
                    break;
			}
		}
		#endregion
	}
}
