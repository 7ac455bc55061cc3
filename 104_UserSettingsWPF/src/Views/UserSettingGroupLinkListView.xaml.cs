/*
 * Grid view listing user setting group links, built on WPFGridCommonControl. The constructor
 * passes its XAML parts to the base class before InitializeGrid. Grid selection is copied into the
 * view model as a list of links. Deletion marks rows as Deleted instead of letting the grid remove
 * them. The group and setting columns become combo boxes whose choices come from the view model's
 * Groups and Settings lists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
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
	/// Interaction logic for UserSettingGroupLinkListView.xaml
	/// </summary>
	public partial class UserSettingGroupLinkListView : WPFGridCommonControl
	{
		private UserSettingsWPF.ViewModels.UserSettingGroupLinkListViewModel viewModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserSettingGroupLinkListView" /> class.
		/// </summary>
		public UserSettingGroupLinkListView()
		{
			
			InitializeComponent();
			// The context menu, grid, column chooser, column list and filter box are set first so
			// they are in place when InitializeGrid runs.
			this.ContextMenus = this.GridContextMenu;
			this.GridView = this.listGrid;
			this.ColumnChooser = this.containerColumnChooser;
			this.ColumnListView = this.columnList;
			this.TxtFilter = this.txtFilter;
			InitializeGrid();
		}
		
		/// <summary>
		/// Caches the first non-null cast of DataContext. Later data context changes do not replace
		/// it.
		/// </summary>
		public UserSettingsWPF.ViewModels.UserSettingGroupLinkListViewModel ViewModel => this.viewModel ?? (this.viewModel = this.DataContext as UserSettingsWPF.ViewModels.UserSettingGroupLinkListViewModel);
		
		/// <summary>
		/// Each change rebuilds the selection from scratch and assigns a new list. Items that are
		/// not UserSettingGroupLink are skipped, so the list can be empty even when rows are
		/// selected.
		/// </summary>
		public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
		{
			if (this.ViewModel == null)
			{
				return;
			}
			List<UserSettingGroupLink> selectedUserSettingGroupLinks = new List<UserSettingGroupLink>();
			foreach (object selectedItem in this.listGrid.SelectedItems)
			{
				UserSettingGroupLink item = selectedItem as UserSettingGroupLink;
				if (item == null)
				{
					continue;
				}

				selectedUserSettingGroupLinks.Add(item);
			}
			this.ViewModel.SelectedUserSettingGroupLinks = selectedUserSettingGroupLinks;
		}



		private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
		{
			// Cast throws if any deleted item is not a UserSettingGroupLink. ToList is needed to
			// use List.ForEach.
			e.Items.Cast<UserSettingGroupLink>().ToList().ForEach(delegate(UserSettingGroupLink m)
			{
				m.ObjectState = ObjectState.Deleted;
				// A link with Id 0 is removed from the view model's collection outright. Any other
				// link stays in the collection, marked Deleted.
				if (m.Id == 0)
				{
					this.ViewModel.UserSettingGroupLinks.Remove(m);
				}
			});
			// Cancelling stops the grid's own removal, so the ObjectState change and the Id 0
			// removal above are the only effects of a delete.
			e.Cancel = true;
		}

		public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
		{
			PropertyDescriptor propertyDescriptor = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
			if (e.Column.UniqueName == "GroupName")
			{
				// The options are fetched through GetUserGroups each time they are needed, shown
				// by Name and keyed by Id. Each row's current choice is read from its GroupId.
				DynamicComboBoxColumn<UserSettingGroupLink, int> column = new DynamicComboBoxColumn<UserSettingGroupLink, int>(GetUserGroups, "Name", "Id", (UserSettingGroupLink m) => m.GroupId, false);
				column.DataMemberBinding = new Binding("GroupName");
				column.Header = propertyDescriptor.DisplayName;
				column.IsReadOnly = propertyDescriptor.IsReadOnly;
				// The change handler is only hooked up when the column is editable and a view
				// model is already bound. Otherwise selections are not reported.
				if (!column.IsReadOnly && this.ViewModel != null)
				{
					column.SelectionChanged += this.ViewModel.GroupChanged;
				}
				e.Column = column;
			}
			if (e.Column.UniqueName == "SettingName")
			{
				// Same setup as the group column, but the options come from the view model's
				// Settings and the row's value is its SettingId.
				DynamicComboBoxColumn<UserSettingGroupLink, int> column = new DynamicComboBoxColumn<UserSettingGroupLink, int>(GetUserSettings, "Name", "Id", (UserSettingGroupLink m) => m.SettingId, false);
				column.DataMemberBinding = new Binding("SettingName");
				column.Header = propertyDescriptor.DisplayName;
				column.IsReadOnly = propertyDescriptor.IsReadOnly;
				if (!column.IsReadOnly && this.ViewModel != null)
				{
					column.SelectionChanged += this.ViewModel.SettingChanged;
				}
				e.Column = column;
			}
			// The base handler runs after any replacement, so it sees the new combo box column in
			// e.Column.
			base.AutoGeneratingColumn(sender, e);
		}


		/// <summary>
		/// Returns the view model's list as it is when the combo box asks, so changes to Settings
		/// show up in later lookups.
		/// </summary>
		private List<SettingKey> GetUserSettings()
		{
			return this.ViewModel.Settings;
		}
		private List<UserSettingGroup> GetUserGroups()
		{
			return this.ViewModel.Groups;
		}

	}
}
