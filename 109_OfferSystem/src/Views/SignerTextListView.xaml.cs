/*
 * Code-behind for the signer text grid. It wires its controls into WPFGridCommonControl, passes
 * the selected Presentations.SignerText rows to the view model, and marks deleted rows through
 * ObjectState. Column generation swaps the SignerType column for a combo box column whose choices
 * come from the view model's SignerTypes list.
 */
using OfferSystem.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;

namespace OfferSystem.Views
{
    /// <summary>
    /// Interaction logic for SignerTextListView.xaml
    /// </summary>
    public partial class SignerTextListView : WPFGridCommonControl
    {
        SignerTextListViewModel viewModel;
        public SignerTextListView()
        {
            InitializeComponent();
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            InitializeGrid();
        }
        /// <summary>
        /// The view model is cached on the first non-null read of DataContext, and one set later is
        /// not picked up.
        /// </summary>
        public SignerTextListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = this.DataContext as SignerTextListViewModel;
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // The list is rebuilt on each selection change and non-SignerText items are dropped,
            // so an empty selection yields an empty list.
            var elements = new List<Presentations.SignerText>();
            foreach (var e1 in listGrid.SelectedItems)
            {
                var r = e1 as Presentations.SignerText;
                if (r == null)
                    continue;
                elements.Add(r);
            }
            ViewModel.SelectedSignerTexts = elements;
        }
        /// <summary>
        /// This overrides the AutoGenerating in the WPFGridCommonControl
        /// It replaces the SignerType column with a combo box column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {

            PropertyDescriptor prop = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            // Only the SignerType column is replaced, and it is swapped before
            // base.AutoGeneratingColumn runs, so the base handler receives the combo box column
            // rather than the generated one.
            if (e.Column.UniqueName == "SignerType")
            {
                DynamicComboBoxColumn<Presentations.SignerText, Contracts.Enums.SignerType> column =
                    new DynamicComboBoxColumn<Presentations.SignerText, Contracts.Enums.SignerType>(() => GetSignerTypes(), m => m.SignerType, false);
                column.DataMemberBinding = new System.Windows.Data.Binding("SignerType");
                // The header and read-only flag are copied from the property descriptor the
                // generated column was built from.
                column.Header = prop.DisplayName;
                column.IsReadOnly = prop.IsReadOnly;
                e.Column = column;
            }
            base.AutoGeneratingColumn(sender, e);
        }
        /// <summary>
        /// Persisted rows are only marked Deleted; unsaved rows (Id 0) are also taken out of
        /// SignerTexts. The grid's own delete is cancelled.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // The items are copied with ToList first, and the loop runs over that copy while
            // unsaved rows are removed from SignerTexts.
            e.Items.Cast<Presentations.SignerText>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0) ViewModel.SignerTexts.Remove(m);
                m.NotifyPropertyChanged(nameof(Presentations.SignerText.ObjectState));
            });
            e.Cancel = true;
        }
        private List<Contracts.Enums.SignerType> GetSignerTypes()
        {
            // This needs a SignerTextListViewModel in DataContext; with none, ViewModel is null
            // and this line throws.
            return ViewModel.SignerTypes;
        }
    }
}
