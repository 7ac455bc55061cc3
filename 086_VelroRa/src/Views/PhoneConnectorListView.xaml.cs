/*
 * Code-behind for a Telerik grid of PhoneConnector items. It hands its XAML controls to the shared
 * grid base class, copies the current row selection into the view model and turns grid deletions
 * into soft deletes. Both handlers use the view model that is read lazily from DataContext.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using VelroRa.Presentations;
using VelroRa.ViewModels;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Layout;

namespace VelroRa.Views
{
	/// <summary>
	/// Interaction logic for PhoneConnectorListView.xaml
	/// </summary>
	public partial class PhoneConnectorListView : WPFGridCommonControl
	{

		#region Constructors
		public PhoneConnectorListView()
		{
			InitializeComponent();

			// The base-class grid properties are all assigned before InitializeGrid is called.
			ContextMenus = GridContextMenu;
			GridView = listGrid;
			ColumnChooser = containerColumnChooser;
			ColumnListView = columnList;
			TxtFilter = txtFilter;

			InitializeGrid();
		}
		#endregion
		#region Properties
		
		private PhoneConnectorListViewModel viewModel;
		/// <summary>
		/// Caches the first DataContext that is a PhoneConnectorListViewModel; until then this
		/// yields null and tries again, and a later DataContext change is not picked up.
		/// </summary>
		public PhoneConnectorListViewModel ViewModel => viewModel ??= DataContext as PhoneConnectorListViewModel;
		#endregion

		public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
		{
			if (ViewModel == null)
				return;

			List<PhoneConnector> phoneconnectors = new List<PhoneConnector>();
			foreach (var current in listGrid.SelectedItems)
			{
				var saleItem = current as PhoneConnector;
				if (saleItem == null) continue;
				phoneconnectors.Add(saleItem);
			}
			// A new list replaces the selection on every change, so no selection gives an empty
			// list, not null.
			ViewModel.SelectedPhoneConnectors = phoneconnectors;

		}


		/// <summary>
		/// Marks the items as deleted and removes unsaved ones from the list instead of letting the grid delete them.
		/// </summary>
		private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
		{
			e.Items.Cast<PhoneConnector>().ToList().ForEach(m => {
				m.ObjectState = ObjectState.Deleted;
				if (m.Id == 0)
				{
					ViewModel.PhoneConnectors.Remove(m);
				}
				m.NotifyPropertyChanged("OnDeletingChangeObjectState");
			});
			// Cancelling stops the grid from removing the rows itself, so saved items stay visible
			// with their Deleted state.
			e.Cancel = true;
		}
	}
}
