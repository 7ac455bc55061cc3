/*
 * Shows offer contracts in a grid. It hands its context menu, grid, column chooser and filter box
 * to the shared grid base class, and passes the current selection to the view model as a list of
 * contracts.
 */
using System.Collections.Generic;
using OfferSystem.Presentations;
using OfferSystem.Services;
using OfferSystem.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Shared.FilterEditor;

namespace OfferSystem.Views
{
	/// <summary>
	/// Interaction logic for OfferContractListView.xaml
	/// </summary>
	public partial class OfferContractListView : WPFGridCommonControl
	{
		private OfferContractListViewModel viewModel;

		public OfferContractListView()
		{
			InitializeComponent();
			// These controls are assigned before InitializeGrid is called.
			ContextMenus = GridContextMenu;
			GridView = listGrid;
			ColumnChooser = containerColumnChooser;
			ColumnListView = columnList;
			TxtFilter = txtFilter;
			InitializeGrid();
		}

		public OfferContractListViewModel ViewModel
		{
			get
			{
				// The cast result is cached once it is non-null, so a later DataContext change is
				// not picked up.
				if (viewModel == null)
				{
					viewModel = DataContext as OfferContractListViewModel;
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

			// A new list replaces the selection on every change. Rows that are not contracts are
			// skipped, and an empty selection gives an empty list.
			List<OfferContract> contractList = new List<OfferContract>();
			foreach (object o in listGrid.SelectedItems)
			{
				OfferContract r = o as OfferContract;
				if (r == null)
				{
					continue;
				}

				contractList.Add(r);
			}

			ViewModel.SelectedOfferContracts = contractList;
		}
	}
}
