using VelroRa.Presentations;
using VelroRa.ViewModels;
using VelroRaSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;

namespace VelroRa.Views
{
	public partial class UserLicenseListView : WPFGridCommonControl
	{
		#region Constructors
		public UserLicenseListView()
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
		
		private UserLicenseListViewModel viewModel;
		public UserLicenseListViewModel ViewModel => viewModel ??= DataContext as UserLicenseListViewModel;
		#endregion

		public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
		{
			if (ViewModel == null)
				return;

			List<UserLicense> userlicenses = new List<UserLicense>();
			foreach (var current in listGrid.SelectedItems)
			{
				var saleItem = current as UserLicense;
				if (saleItem == null) continue;
				userlicenses.Add(saleItem);
			}
			// Rows that are not UserLicense are skipped, so the view model only ever receives
			// typed items.
			ViewModel.SelectedUserLicenses = userlicenses;

		}



		public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
		{
			var prop = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

			// Only this one column is replaced; every other generated column passes straight to
			// the base handler unchanged.
			if (e.Column.UniqueName == "CancellationCategoryName")
			{
				// The column gets a method rather than a list, so the categories are read from the
				// view model each time the column asks for them; the row's CancellationCategoryId
				// is passed as the selector.
				var columncancellationCategory = new DynamicComboBoxColumn<UserLicense, string>(
				GetCancellationCategories,
				"Label",
				"Id",
				cc => cc.CancellationCategoryId
			);

				columncancellationCategory.DataMemberBinding = new Binding("CancellationCategoryName");
				// The header and read-only flag come from the property descriptor, so the column
				// follows the attributes on the UserLicense property.
				columncancellationCategory.Header = prop.DisplayName;
				columncancellationCategory.IsReadOnly = prop.IsReadOnly;

				// The change handler is attached only when the column is editable and a view model
				// is already available.
				if (!columncancellationCategory.IsReadOnly && ViewModel != null)
				{
					columncancellationCategory.SelectionChanged += ViewModel.CancellationCategoryChanged;
				}

				e.Column = columncancellationCategory;
			}

			// The base handler also runs for the replaced column, receiving it through e.Column.
			base.AutoGeneratingColumn(sender, e);
		}



		/// <summary>
		/// Marks the items as deleted and removes unsaved ones from the list instead of letting the grid delete them.
		/// </summary>
		private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
		{
			e.Items.Cast<UserLicense>().ToList().ForEach(m => {
				m.ObjectState = ObjectState.Deleted;
				if (m.Id == 0)
				{
					ViewModel.UserLicenses.Remove(m);
				}
				m.NotifyPropertyChanged("OnDeletingChangeObjectState");
			});
			// Cancelling keeps the grid from removing rows; items with a non-zero Id stay in the
			// list, marked Deleted.
			e.Cancel = true;
		}



		private List<CancellationCategoryDTO> GetCancellationCategories()
        {
			return ViewModel.CancellationCategories;
        }
	}

}
