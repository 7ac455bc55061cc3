/*
 * Grid view listing user setting groups, built on WPFGridCommonControl in the same way as the link
 * list. The constructor hands its XAML parts to the base class and then calls InitializeGrid.
 * Selection changes are passed to the view model as a fresh list of groups. Deleting marks groups
 * as Deleted, and only groups with Id 0 are taken out of the view model's collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using UserSettingsWPF.Presentations;
using UserSettingsWPF.ViewModels;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;

namespace UserSettingsWPF.Views
{
	/// <summary>
	/// Interaction logic for UserSettingGroupListView.xaml
	/// </summary>
	public partial class UserSettingGroupListView : WPFGridCommonControl
	{
		private UserSettingsWPF.ViewModels.UserSettingGroupListViewModel viewModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserSettingGroupListView" /> class.
		/// </summary>
		public UserSettingGroupListView()
		{
			
			InitializeComponent();
			// These base properties must be set before InitializeGrid, which runs last.
			this.ContextMenus = this.GridContextMenu;
			this.GridView = this.listGrid;
			this.ColumnChooser = this.containerColumnChooser;
			this.ColumnListView = this.columnList;
			this.TxtFilter = this.txtFilter;
			InitializeGrid();
		}
		
		public UserSettingsWPF.ViewModels.UserSettingGroupListViewModel ViewModel => this.viewModel ?? (this.viewModel = this.DataContext as UserSettingsWPF.ViewModels.UserSettingGroupListViewModel);
		
		/// <summary>
		/// With no bound view model the selection is not recorded. Otherwise every SelectedItems
		/// entry that is a UserSettingGroup is copied into a new list, and other items are skipped.
		/// </summary>
		public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
		{
			if (this.ViewModel == null)
			{
				return;
			}
			List<UserSettingGroup> selectedUserSettingGroups = new List<UserSettingGroup>();
			foreach (object selectedItem in this.listGrid.SelectedItems)
			{
				UserSettingGroup item = selectedItem as UserSettingGroup;
				if (item == null)
				{
					continue;
				}

				selectedUserSettingGroups.Add(item);
			}
			this.ViewModel.SelectedUserSettingGroups = selectedUserSettingGroups;
		}

		private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
		{
			e.Items.Cast<UserSettingGroup>().ToList().ForEach(delegate(UserSettingGroup m)
			{
				// Every deleted group is marked Deleted. Only a group with Id 0 also leaves
				// UserSettingGroups, and a group with Id 5, for example, stays listed with its new
				// state.
				m.ObjectState = ObjectState.Deleted;
				if (m.Id == 0)
				{
					this.ViewModel.UserSettingGroups.Remove(m);
				}
			});
			// Cancelling keeps the grid from removing the rows itself.
			e.Cancel = true;
		}
	}
}
