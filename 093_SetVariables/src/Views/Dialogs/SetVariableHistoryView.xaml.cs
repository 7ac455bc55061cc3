/*
 * Wires the history grid's controls into the WPFGridCommonControl base and then calls
 * InitializeGrid. On each data-context change the view registers itself with the history view
 * model in four view roles. On load it applies any pending layout once and tells the view model
 * the view is ready.
 */
using SetVariables.ViewModels.Dialogs;
using System.Windows;
using WpfControls;
using WpfControls.Layout;
using System.Windows.Controls;

namespace SetVariables.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SetVariableHistoryView.xaml
    /// </summary>
    public partial class SetVariableHistoryView : WPFGridCommonControl
    {
        private SetVariableHistoryViewModel viewModel;

        public SetVariableHistoryView()
        {
            InitializeComponent();
            
            this.ContextMenus = GridContextMenu; 
            this.GridView = listGrid;            
            this.ColumnChooser= containerColumnChooser;
            InitializeGrid();
        }
      
        public override void Grid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewModel = this.DataContext as SetVariableHistoryViewModel;

            // A non-history data context leaves the view unregistered. Each new view model gets
            // its own PropertyChanged subscription.
            if (viewModel != null)
            {
                viewModel.LayoutView = this;
                viewModel.ExportView = this;
                viewModel.TranslateView = this;
                viewModel.ExpandView = this;
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);
            // Layout is cleared after it is applied, so a later Loaded does not apply it again.
            if (Layout != null)
            {
                this.SetLayout(Layout);
                this.Layout = null;
            }

            // No null check here: Loaded expects the data context to already be a history view
            // model.
            viewModel.ViewLoaded();
        }
    }
}
