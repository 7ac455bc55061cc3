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
    /// Interaction logic for NormalizedDataView.xaml
    /// </summary>
    public partial class NormalizedDataView : WPFGridCommonControl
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

        public NormalizedDataView()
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
        /// Rebuilds the whole selection on each change and keeps only Normalized rows.
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (viewModel == null) { return; }
            List<Normalized> selection = new List<Normalized>();
            foreach (var row in listGrid.SelectedItems)
            {
                if (!(row is Normalized normalized))
                {
                    continue;
                }
                selection.Add(normalized);
            }
            ViewModel.SelectedNormalizedRows = selection;
        }

        public override void ViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ExpandGroups")
            {
                if (viewModel == null) { return; }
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
        #endregion

    }
}
