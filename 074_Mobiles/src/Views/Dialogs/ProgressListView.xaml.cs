using Mobiles.Dialogs.Enums;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Mobiles.Views.Dialogs
{
    public partial class ProgressListView
    {
        public ProgressListView()
        {
            InitializeComponent();
            progressItemsGrid.AutoGeneratingColumn += ProgressItemsGrid_AutoGeneratingColumn;
            progressItemsGrid.DataLoaded += ProgressItemsGrid_DataLoaded;
            progressItemsGrid.CopyingCellClipboardContent += CopyingCellClipboardContent;
            Loaded += ProgressListView_Loaded;
            // LocalizationManager.Manager is static, so this replaces whatever manager another
            // view installed earlier.
            LocalizationManager.Manager = new Translations.WPF.CustomLocalizationManager(); ;
        }

        private void ProgressListView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Translations.WPF.WPFFormTranslations.Translate(mainGrid);
        }

        private void ProgressItemsGrid_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            System.ComponentModel.PropertyDescriptor pd = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            // Only the StateIcon property gets a custom column; every other property keeps its
            // generated column.
            if (pd.DisplayName == "StateIcon")
            {
                GridViewImageColumn StateIcon = new GridViewImageColumn();
                StateIcon.DataMemberBinding = new System.Windows.Data.Binding("StateIcon");
                StateIcon.ImageStretch = System.Windows.Media.Stretch.None;
                StateIcon.Header = "";
                StateIcon.IsReorderable = false;
                StateIcon.Width = 26;
                StateIcon.IsResizable = false;
                // Images cannot be sorted or filtered by value, so both operations use the State
                // property, which is filtered as a ProgressState enum.
                StateIcon.SortMemberPath = "State";
                StateIcon.FilterMemberPath = "State";
                StateIcon.FilterMemberType = typeof(ProgressState);
                e.Column = StateIcon;
            }
        }

        private void ProgressItemsGrid_DataLoaded(object sender, System.EventArgs e)
        {
            //Move state icon column first
            GridViewColumn statusIconColumn = progressItemsGrid.Columns["StateIcon"];
            // The lookup is null when the items have no StateIcon property, and in that case the
            // layout is left unchanged.
            if (statusIconColumn != null)
            {
                // Moves the column from its current position to index 0, and one frozen left
                // column then keeps the icon visible while the grid scrolls horizontally.
                progressItemsGrid.ReorderColumns(statusIconColumn.DisplayIndex, 0);
                progressItemsGrid.LeftFrozenColumnCount = 1;
                progressItemsGrid.FrozenColumnsSplitterVisibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Allows copying only the content of the current cell.
        /// </summary>
        private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            RadGridView radGridView = sender as RadGridView;
            if (radGridView != null && radGridView.CurrentCell != null)
            {
                // Every cell except the current one is cancelled, so copying a multi-cell
                // selection yields only the current cell; when there is no current cell, nothing
                // is cancelled.
                if (radGridView.CurrentCell.Column == e.Cell.Column && radGridView.CurrentCell.DataContext == e.Cell.Item)
                {
                    e.Cancel = false;
                    return;
                }
                e.Cancel = true;
            }
        }
    }
}
