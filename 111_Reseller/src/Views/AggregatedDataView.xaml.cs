using Caliburn.Micro;
using Events.Reseller;
using Reseller.Presentations;
using Reseller.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls.GridViewExport;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using static Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.Markup.XlsxFontFamilyScheme;
using Telerik.Windows.Data;
using WpfControls;
using static System.Net.Mime.MediaTypeNames;
using WpfControls.Layout;
using Reseller.Models;

namespace Reseller.Views
{
    /// <summary>
    /// Interaction logic for AggregatedDataView.xaml
    /// </summary>
    public partial class AggregatedDataView : WPFGridCommonControl
    {
        /// <summary>
        /// Cached on first read of ViewModel; once set, a later DataContext change does not replace
        /// it.
        /// </summary>
        private ResellerViewModel? viewModel;

        /// <summary>
        /// Null until the DataContext is a ResellerViewModel.
        /// </summary>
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

        public AggregatedDataView()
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
        /// Rebuilds the whole selection on each change and keeps only Aggregated rows; an empty
        /// selection gives an empty list, never null.
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null) { return; }
            List<Aggregated> selection = new List<Aggregated>();
            foreach (var row in listGrid.SelectedItems)
            {
                if (!(row is Aggregated aggregated))
                {
                    continue;
                }
                selection.Add(aggregated);
            }
            ViewModel.SelectedAggregatedRows = selection;
        }

        public override void ViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the ExpandGroups property is handled; other changes are ignored.
            if (e.PropertyName == "ExpandGroups")
            {
                if (ViewModel == null) { return; }
                SetExpanded(ViewModel.ExpandGroups);
            }
        }
        #endregion
    }
}
