/*
 * List view for template types built on a shared grid base control. The constructor hands the
 * named grid, context menu, column chooser, column list and filter box to the base before
 * InitializeGrid runs. Selection changes reach the view model as a new list, and deletions become
 * state changes instead of grid removals. The OfferTypeName column is replaced with an offer type
 * combo box before the base column setup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using OfferSystem.Presentations;
using OfferSystem.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Controls;

namespace OfferSystem.Views {
	/// <summary>
	/// Interaction logic for TemplateTypeListView.xaml
	/// </summary>
	public partial class TemplateTypeListView : WPFGridCommonControl {
		private TemplateTypeListViewModel viewModel;
		public TemplateTypeListViewModel ViewModel {
			get {
				// Caches the first successful cast, so DataContext is read only until a
				// TemplateTypeListViewModel is found.
				return viewModel ?? (viewModel = DataContext as TemplateTypeListViewModel);
			}
		}

		public TemplateTypeListView() {
			InitializeComponent();
			ContextMenus = GridContextMenu;
			GridView = listGrid;
			ColumnChooser = containerColumnChooser;
			ColumnListView = columnList;
			TxtFilter = txtFilter;

			InitializeGrid();
		}

		public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e) {
			if(ViewModel == null) return;

            List<TemplateType> selected = new List<TemplateType>();
            foreach(object obj in listGrid.SelectedItems){
                TemplateType m = obj as TemplateType;
                if(m == null) continue;
                selected.Add(m);
            }
            // A fresh list replaces the old one each time; non-TemplateType items are skipped and
            // no selection gives an empty list.
            ViewModel.SelectedTemplateTypes = selected;
		}

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e) {
            e.Items.Cast<TemplateType>().ToList().ForEach(m => {
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                // Unsaved rows (Id 0) leave the collection at once; saved rows stay, marked
                // Deleted, and cancelling the event keeps the grid from removing them itself.
                if (m.Id == 0)
                {
                    ViewModel.TemplateTypes.Remove(m);
                }
                m.NotifyPropertyChanged();
            });
            e.Cancel = true;
        }
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e) {
            var p = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            if( e.Column.UniqueName == "OfferTypeName" ) {
                var column = new DynamicComboBoxColumn<TemplateType, Int32>( GetOfferTypes, nameof(OfferType.Name), nameof(OfferType.Id), m=> m.OfferTypeId, false );
                column.DataMemberBinding = new System.Windows.Data.Binding( "OfferTypeName" );
                column.Header = p.DisplayName;
                column.IsReadOnly = p.IsReadOnly;
                // OfferTypeChanged is attached only to an editable column and only when a view
                // model is available.
                if(!column.IsReadOnly && ViewModel != null) {
                    column.SelectionChanged += ViewModel.OfferTypeChanged;
                }
                e.Column = column;
            }

			base.AutoGeneratingColumn( sender, e );
		}

        private List<OfferType> GetOfferTypes() {
            return ViewModel.OfferTypes;
        }
    }
}
