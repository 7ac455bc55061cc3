/*
 * Code-behind for a grid of offer type configurations that passes grid events to its view model.
 * The constructor hands the XAML's controls to inherited properties before calling InitializeGrid.
 * Selections are copied into the view model, the OfferTypeName column becomes a combo box fed from
 * the view model's offer types, and deletions become state changes instead of grid removals.
 */
using AutoMapper;
using OfferSystem.Presentations;
using OfferSystem.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WPFDialogs;
using WpfControls.Controls;

namespace OfferSystem.Views
{
    /// <summary>
    /// Interaction logic for OfferTypeConfigListView.xaml
    /// </summary>
    public partial class OfferTypeConfigListView
    {
        private OfferTypeConfigListViewModel viewModel;
        public OfferTypeConfigListView()
        {
            InitializeComponent();
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }
        public OfferTypeConfigListViewModel ViewModel
        {
            get
            {
                // The cast result is cached once non-null; while DataContext is not this view
                // model type, each call returns null and tries again.
                if (viewModel == null)
                {
                    viewModel = DataContext as OfferTypeConfigListViewModel;
                }
                return viewModel;
            }
        }
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }
            // A new list is built on every change, so the view model gets only selected
            // OfferTypeConfig items, or an empty list when nothing matches.
            var offerTypeConfigs = new List<OfferTypeConfig>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (!(item is OfferTypeConfig offerTypeConfig))
                {
                    continue;
                }

                offerTypeConfigs.Add(offerTypeConfig);
            }

            ViewModel.SelectedOfferTypeConfigs = offerTypeConfigs;

        }
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            base.AutoGeneratingColumn(sender, e);
            var itemPropertyInfo = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            // Only the OfferTypeName column is replaced; every other column keeps what the base
            // method generated.
            if (e.Column.UniqueName == nameof(OfferTypeConfig.OfferTypeName))
            {
                // The combo's items come from GetOfferTypes on demand, using OfferType.Name and
                // OfferType.Id as member names and OfferTypeId as the bound row value.
                var newCol = new DynamicComboBoxColumn<OfferTypeConfig, int>(GetOfferTypes, nameof(OfferType.Name), nameof(OfferType.Id), m => m.OfferTypeId, false);
                newCol.DataMemberBinding = new System.Windows.Data.Binding(e.Column.UniqueName);
                newCol.Header = itemPropertyInfo.DisplayName;
                newCol.IsReadOnly = itemPropertyInfo.IsReadOnly;
                // The view model hears selection changes only when the column is editable and a
                // view model is present at generation time.
                if (!newCol.IsReadOnly && ViewModel !=null)
                {
                    newCol.SelectionChanged += ViewModel.OfferTypeSelectionChanged;
                }
                e.Column = newCol;
            }
        }
        /// <summary>
        /// Assumes ViewModel is set by the time the column asks for its items.
        /// </summary>
        private List<OfferType> GetOfferTypes()
        {
            return ViewModel.OfferTypes;
        }
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Rows added since loading are dropped from the collection outright; loaded rows stay
            // and are marked Deleted.
            e.Items.Cast<OfferTypeConfig>().ToList().ForEach(m => {
                if (m.ObjectState == WpfControls.Layout.ObjectState.Added)
                {
                    ViewModel.OfferTypeConfigs.Remove(m);
                }
                else
                {
                    m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                }
                m.NotifyPropertyChanged("OnDeletingChangeObjectState");
            });
            // Cancelling stops the grid from removing the rows itself, leaving the collection
            // changes above as the only effect.
            e.Cancel = true;
        }

    }
}
