/*
 * Code-behind for a Telerik grid of users. It copies the row selection into the view model and
 * rebuilds the row context menu from the selected user's state each time it opens. Menu clicks are
 * routed to view model commands by item Id, and grid deletions are sent to the view model's
 * DeleteUser.
 */
using VelroRa.ViewModels;
using VelroRaSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Layout;

namespace VelroRa.Views
{
	public partial class UserListView : WPFGridCommonControl
	{
		#region Constructors
		public UserListView()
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
		
		private UserListViewModel viewModel;
		public UserListViewModel ViewModel => viewModel ??= DataContext as UserListViewModel;
		#endregion

		public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
		{
			if (ViewModel == null)
				return;

			List<VelroRa.Presentations.User> users = new List<VelroRa.Presentations.User>();
			foreach (var current in listGrid.SelectedItems)
			{
				var saleItem = current as VelroRa.Presentations.User;
				if (saleItem == null) continue;
				users.Add(saleItem);
			}
			ViewModel.SelectedUsers = users;

		}



		#region Views

		/// <summary>
		/// The base handler runs first; the row menu is rebuilt afterwards so that the changes made
		/// here are not overwritten.
		/// </summary>
		public override void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
		{
			base.GridContextMenu_Opening(sender, e);

			// With no clicked row or no selected user, the menu is left as the base handler set
			// it.
			if (ClickedRow == null )
				return;
			if (ViewModel.SelectedUser == null)
				return;
			var user = ViewModel.SelectedUser;

			var active = !user.Closed.HasValue;
			var closed = user.Closed.HasValue;

			// Only the CopyColumn entry is kept from the existing items; all other base entries
			// are dropped before the user actions are appended.
			var rows = RowContextMenuItems.Where(x => x.Id == "CopyColumn").ToList();
			rows.Add(new ContextMenuItem { Id = "ChangePassword", OriginalText = "Change Password" });
			rows.Add(new ContextMenuItem { Id = "UpdateUser", OriginalText = "Update User" });

			// active and closed are exact opposites, so the menu shows exactly one of Close User
			// or Open User. For example, a user with a Closed value gets Open User.
			if (active)
			{
				rows.Add(new ContextMenuItem { Id = "CloseUser", OriginalText = "Close User" });
			}

			if (closed)
			{
				rows.Add(new ContextMenuItem { Id = "OpenUser", OriginalText = "Open User" });
			}

			rows.Add(new ContextMenuItem { Id = "DeleteUser", OriginalText = "Delete User" });

			// A new collection replaces the old one rather than modifying it in place.
			RowContextMenuItems = new System.Collections.ObjectModel.ObservableCollection<ContextMenuItem>(rows);
		}

		public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
		{
			base.GridContextMenu_ItemClick(sender, e);

			var menuItem = ((e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem);
			// Ids not listed here, such as CopyColumn, do nothing in this method.
			switch (menuItem.Id)
			{
				case "UpdateUser":
					ViewModel.UpdateUser();
					break;
				case "CloseUser":
					ViewModel.CloseUser();
					break;
				case "OpenUser":
					ViewModel.OpenUser();
					break;
				case "DeleteUser":
					ViewModel.DeleteUser();
					break;
				case "ChangePassword":
					ViewModel.ChangeUserPassword();
					break;

				default:
					break;
			}

		}

		#endregion



		/// <summary>
		/// Lets the view model delete the user instead of letting the grid delete the row.
		/// </summary>
		private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
		{
			ViewModel.DeleteUser();
			e.Cancel = true;
		}


	}

}
