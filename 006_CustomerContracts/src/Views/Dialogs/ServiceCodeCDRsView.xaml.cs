/*
 * Code-behind for a grid dialog built on the shared grid base control.
 */
using CustomerContracts.Layout;
using CustomerContracts.Model;
using CustomerContracts.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;


namespace CustomerContracts.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ServiceCodeCDRsView.xaml
    /// </summary>
    public partial class ServiceCodeCDRsView : WPFGridCommonControl
    {
        public ServiceCodeCDRsView()
        {
            InitializeComponent();

            // Hands the XAML grid, its context menu, column chooser container and filter box to
            // the base class, then calls InitializeGrid once they are set.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            TxtFilter = txtFilter;
            InitializeGrid();
        }
    }
}
