/*
 * Code-behind for the template list grid. The constructor wires its controls into
 * WPFGridCommonControl, selection changes pass the selected Presentations.Template rows to the
 * view model, and grid deletes are turned into ObjectState changes. Column generation shows the
 * Thumbnail property as a fixed-size image column.
 */
using OfferSystem.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using WpfControls;
using WpfControls.Layout;

namespace OfferSystem.Views
{
    /// <summary>
    /// Interaction logic for TemplateListView.xaml
    /// </summary>
    public partial class TemplateListView : WPFGridCommonControl
    {
        /// <summary>
        /// This field is filled lazily from DataContext by ViewModel and is kept once set.
        /// </summary>
        private TemplateListViewModel viewModel;

        public TemplateListView()
        {
            InitializeComponent();
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            InitializeGrid();
        }
        public TemplateListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = this.DataContext as TemplateListViewModel;
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // A fresh list is built on each change; items that are not templates are skipped, and
            // an empty selection gives an empty list.
            var elements = new List<Presentations.Template>();
            foreach (var e1 in listGrid.SelectedItems)
            {
                var r = e1 as Presentations.Template;
                if (r == null)
                    continue;
                elements.Add(r);
            }
            ViewModel.SelectedTemplates = elements;
        }
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // The base handler runs first here, so for Thumbnail its work on the generated column
            // is discarded when the image column replaces it below.
            base.AutoGeneratingColumn(sender, e);

            PropertyDescriptor prop = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            if (e.Column.UniqueName == "Thumbnail")
            {
                GridViewImageColumn imageColumn = new GridViewImageColumn();
                imageColumn.ImageStretch = System.Windows.Media.Stretch.None;
                // The column and image share a 175-pixel width with MaxWidth 175, so the column
                // cannot be widened past the image. The image size is set to 175 by 150 with
                // Stretch.None.
                imageColumn.Width = 175;
                imageColumn.ImageWidth = 175;
                imageColumn.MaxWidth = 175;
                imageColumn.ImageHeight = 150;
                imageColumn.DataMemberBinding = new System.Windows.Data.Binding(e.Column.UniqueName);
                imageColumn.Header = Translation.GetTranslation(prop.DisplayName);
                e.Column = imageColumn;
            }
        }
        /// <summary>
        /// Persisted rows are only marked Deleted; unsaved rows (Id 0) are also taken out of
        /// Templates. The grid's own delete is cancelled.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // The ToList copy lets unsaved rows be removed from Templates while the loop walks the
            // copy.
            e.Items.Cast<Presentations.Template>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0) ViewModel.Templates.Remove(m);
                m.NotifyPropertyChanged(nameof(Presentations.Template.ObjectState));
            });
            e.Cancel = true;
        }
    }
}
