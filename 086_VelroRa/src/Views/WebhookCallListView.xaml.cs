/*
 * Code-behind for a read-only list of WebhookCall items. It wires the XAML grid into the shared
 * base control and keeps the view model's selected calls in step with the grid.
 */
using VelroRa.Presentations;
using VelroRa.ViewModels;
using System.Collections.Generic;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Layout;

namespace VelroRa.Views
{
	public partial class WebhookCallListView : WPFGridCommonControl
	{
		#region Constructors
		public WebhookCallListView()
		{
			InitializeComponent();

			ContextMenus = GridContextMenu;
			GridView = listGrid;
			ColumnChooser = containerColumnChooser;
			ColumnListView = columnList;
			TxtFilter = txtFilter;

			InitializeGrid();
		}
		#endregion
		#region Properties
		
		private WebhookCallListViewModel viewModel;
		/// <summary>
		/// The view model is cached from DataContext on first successful cast and stays null until
		/// DataContext holds the right type.
		/// </summary>
		public WebhookCallListViewModel ViewModel => viewModel ??= DataContext as WebhookCallListViewModel;
		#endregion

		public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
		{
			if (ViewModel == null)
				return;

			List<WebhookCall> webhookcalls = new List<WebhookCall>();
			foreach (var current in listGrid.SelectedItems)
			{
				var saleItem = current as WebhookCall;
				if (saleItem == null) continue;
				webhookcalls.Add(saleItem);
			}
			// The whole selection is replaced on each change, with rows of other types left out.
			ViewModel.SelectedWebhookCalls = webhookcalls;

		}

	}

}
