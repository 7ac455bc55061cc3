using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;
using Mobiles.Controls;
using DDI.Presentation;
using DDI.ViewModels;

namespace DDI.Views
{
	public partial class DDIListView : WPFGridCommonControl
	{
		DDIListViewModel viewModel;
		/// <summary>
		/// Retries the cast on each read until it succeeds, so reads before DataContext is set
		/// return null rather than caching a null.
		/// </summary>
		public DDIListViewModel ViewModel
		{
			get
			{
				if (viewModel == null)
				{
					viewModel = DataContext as DDIListViewModel;
				}
				return viewModel;
			}
		}

		/// <summary>
		/// Reports false until a view model exists. It is read once when the InvoiceDate column is
		/// generated, so that column's read-only state is fixed at that moment.
		/// </summary>
		public bool CanUserChangeInvoiceDate
		{
			get
			{
				if (ViewModel == null)
				{
					return false;
				}
				return ViewModel.CanUserChangeInvoiceDate;
			}
		}

		/// <summary>
		/// Company cache used as the item source of both company combo columns.
		/// </summary>
		List<Company> companies = new List<Company>();
		List<Employee> employees = new List<Employee>();
		List<CompanyLocation> companyLocations = new List<CompanyLocation>();

		public DDIListView()
		{
			this.InitializeComponent();

			// These are assigned before InitializeGrid runs.
			ContextMenus = GridContextMenu;
			GridView = listGrid;
			ColumnChooser = containerColumnChooser;

			InitializeGrid();
		}

		/// <summary>
		/// Refills from the view model only while the cache is null or empty. A view model that
		/// returns an empty list is therefore re-read on every call, and the result is never null.
		/// </summary>
		List<Company> GetCompanies()
		{
			if (companies == null || !companies.Any())
			{
				if (ViewModel != null)
				{
					companies = ViewModel.Companies;
				}
				if (companies == null)
					companies = new List<Company>();
			}
			return companies;
		}

		/// <summary>
		/// Rebuilds the whole selection on each change and skips any item that is not a DisplayDDI,
		/// so the view model always gets a new list.
		/// </summary>
		public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
		{
			if (ViewModel == null)
			{
                return;
			}

			var selectedDDIs = new List<DisplayDDI>();
			foreach (var item in listGrid.SelectedItems)
			{
				var ddi = item as DisplayDDI;
				if (ddi == null)
				{
                    continue;
				}

				selectedDDIs.Add(ddi);
			}
			ViewModel.SelectedDDIs = selectedDDIs;
		}

        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the ExpandGroups property is handled; every other change is ignored.
			if (e.PropertyName != nameof(DDIListViewModel.ExpandGroups)) return;
			if (ViewModel == null)
			{
                return;
			}

			SetExpanded(ViewModel.ExpandGroups);
		}

        public override void TxtFilter_ValueChanged(object sender, RadRoutedEventArgs e)
		{
			ColumnFilter = txtFilter.Value;
			columnList.Items.Filter = Filter;
		}

        public override void btnCloseColumnChooser_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			HideColumnChooser();
		}

		public override void btnSelectAllColumns_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			foreach (var column in listGrid.Columns)
			{
				// These two columns are skipped, so select-all and unselect-all never change them.
				if (column.UniqueName == "ObjectStateImage" || column.UniqueName == "ToggleRowDetails")
					continue;

				ShowColumn(column);
			}
		}

		public override void btnUnselectAllColumns_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			foreach (var column in listGrid.Columns)
			{
				if (column.UniqueName == "ObjectStateImage" || column.UniqueName == "ToggleRowDetails")
					continue;

				HideColumn(column);
			}
		}

		/// <summary>
		/// The saved layout is applied once and then cleared, so later loads do not apply it again.
		/// </summary>
		public override async void Grid_Loaded(object sender, RoutedEventArgs e)
		{
			base.Grid_Loaded(sender, e);

			if (Layout != null)
			{
				SetLayout(Layout);
				Layout = null;
			}

			// With no view model this stays false, which leaves ShowHiddenNumber editable.
			// ViewLoaded runs only after the await finishes.
			var isAnonymous = ViewModel != null && await ViewModel.CheckCompanyAnonymousInboundCalls();
			if (isAnonymous)
			{
				listGrid.Columns["ShowHiddenNumber"].IsReadOnly = true;
			}
			else
			{
				listGrid.Columns["ShowHiddenNumber"].IsReadOnly = false;
			}
			ViewModel?.ViewLoaded();
		}


		public override void InitializeRowContextMenuItems()
		{
			ObservableCollection<ContextMenuItem> items = new ObservableCollection<ContextMenuItem>();

			ContextMenuItem deleteItem = new ContextMenuItem();
			deleteItem.Id = "Delete";
			deleteItem.OriginalText = "Delete row";
			items.Add(deleteItem);

			var showHistoryItem = new ContextMenuItem();
			showHistoryItem.Id = "ShowHistory";
			showHistoryItem.OriginalText = "Show History";
			items.Add(showHistoryItem);

			ContextMenuItem groupUpdateItem = new ContextMenuItem();
			groupUpdateItem.Id = "GroupUpdate";
			groupUpdateItem.OriginalText = "Phone Line Group Update";
			items.Add(groupUpdateItem);

			ContextMenuItem MoveDDIItem = new ContextMenuItem();
			MoveDDIItem.Id = "MoveDDI";
			MoveDDIItem.OriginalText = "Move DDI";
			items.Add(MoveDDIItem);

			// The Ids must match the switch in GridContextMenu_ItemClick; any Id the switch does
			// not match is ignored there.
			RowContextMenuItems = items;
		}

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
		{
			if (ViewModel == null)
			{
                return;
			}
			// The base handler runs first, and then the item's Id picks the view-model action.
			base.GridContextMenu_ItemClick(sender, e);

            var elem = ((RoutedEventArgs)e).OriginalSource as RadMenuItem;
            var item = elem.DataContext as ContextMenuItem;

			switch (item.Id)
			{
				case "Delete":
					ViewModel.DeleteRow();
					break;
				case "ChangeToCompany":
					ViewModel.ChangeToCompany();
					break;
				case "ShowHistory":
					ViewModel.ShowHistory();
					break;
				case "GroupUpdate":
					ViewModel.GroupUpdate();
					break;
				case "MoveDDI":
					ViewModel.MoveDDI();
					break;
                default:
                    break;
			}
		}

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
		{
			base.AutoGeneratingColumn(sender, e);

			var propertyDescriptor = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
			if (e.Column.UniqueName == "Closed")
			{
				// Both the confirm text and the caption depend on whether Closed has a value.
				// Confirming sets a null Closed to today's UTC date, or clears an existing one.
				var column = new SetDateDialogColumn<DisplayDDI>(m => m.Closed.HasValue ? "Er du sikker på at du vil genåbne DDI?" : "Er du sikker på at du vil lukke DDI?", m => m.Closed.HasValue ? "Åben DDI" : "Luk DDI", m =>
				{
					m.Closed = m.Closed.HasValue ? null : (DateTime?)DateTime.UtcNow.Date;
				})
				{
					DataMemberBinding = new Binding("Closed"),
					Header = propertyDescriptor.DisplayName,
					IsReadOnly = propertyDescriptor.IsReadOnly
				};
				e.Column = column;
			}
			else if (e.Column.UniqueName == "ListedCompanyName")
			{
				// Both company columns share GetCompanies. Employee and location choices come from
				// each row's own DisplayDDI.
				var column = new WpfControls.Controls.DynamicComboBoxColumn<DisplayDDI, int?>(GetCompanies, "Name", "ID", m => m.ListedCompany, true)
				{
					DataMemberBinding = new Binding("ListedCompanyName"),
					Header = propertyDescriptor.DisplayName,
					IsReadOnly = propertyDescriptor.IsReadOnly
				};
				e.Column = column;
			}
			else if (e.Column.UniqueName == "InvoiceCompanyName")
			{
				var column = new WpfControls.Controls.DynamicComboBoxColumn<DisplayDDI, int?>(GetCompanies, "Name", "ID", m => m.InvoiceCompanyId, true)
				{
					DataMemberBinding = new Binding("InvoiceCompanyName"),
					Header = propertyDescriptor.DisplayName,
					IsReadOnly = propertyDescriptor.IsReadOnly
				};
				e.Column = column;
			}
			else if (e.Column.UniqueName == "EmployeeName")
			{
				var column = new WpfControls.Controls.DynamicComboBoxColumn<DisplayDDI, int?>(m => m.GetEmployees(), "Name", "ID", m => m.EmployeeId, true)
				{
					DataMemberBinding = new Binding("EmployeeName"),
					Header = propertyDescriptor.DisplayName,
					IsReadOnly = propertyDescriptor.IsReadOnly
				};
				e.Column = column;
			}
			else if (e.Column.UniqueName == "LocationIdName")
			{
				var column = new WpfControls.Controls.DynamicComboBoxColumn<DisplayDDI, int?>(m => m.GetLocationIds(), "Name", "ID", m => m.LocationId, true)
				{
					DataMemberBinding = new Binding("LocationIdName"),
					Header = propertyDescriptor.DisplayName,
					IsReadOnly = propertyDescriptor.IsReadOnly
				};
				e.Column = column;
			}
			else if (e.Column.UniqueName == "InvoiceDate")
			{
				e.Column.IsReadOnly = !CanUserChangeInvoiceDate;
			}

			// This runs for replaced columns too, because e.Column now holds the replacement. A
			// column is hidden when it has no DisplayAttribute or its Order is 0; if Order is
			// unset, GetOrder returns null, which is not 0, so the column stays visible.
			var attr = propertyDescriptor.Attributes[typeof(System.ComponentModel.DataAnnotations.DisplayAttribute)];
			if (attr == null || ((System.ComponentModel.DataAnnotations.DisplayAttribute)attr).GetOrder() == 0)
			{
				HideColumn(e.Column);
			}
			return;

		}


		private async void GridViewCell_MouseEnter(object sender, MouseEventArgs e)
		{
			var cell = sender as GridViewCell;
			// Only PortingStatusTxt cells of DDIs with status NP_Update_Complete get the operator
			// tooltip.
			if (cell == null || cell.Column.UniqueName != "PortingStatusTxt") return;

			var ddi = cell.DataContext as DisplayDDI;
			if (ddi == null || ddi.PortingStatusId != DDIPortingStatus.NP_Update_Complete)
			{
                return;
			}

			var cellToolTip = cell.ToolTip as ToolTip;
			if (cellToolTip != null && cellToolTip.Tag as string == ddi.Number)
			{
				// tooltip already loaded for that item
				return;
			}

			var tooltip = new ToolTip
			{
				HorizontalOffset = 20,
				Tag = ddi.Number
			};
			// The tooltip is assigned before the await, so entering the cell again while loading
			// sees the matching Tag and returns early.
			cell.ToolTip = tooltip;

			try
			{
				var operators = await ViewModel.GetPortingStatusTooltip(ddi.Number);
				// A null or empty operator list leaves the tooltip with no content.
				if (operators != null && operators.Any())
				{
					tooltip.Content = $"Operators still missing NP Update Complete:{Environment.NewLine}{string.Join(Environment.NewLine, operators)}";
				}
			}
			catch (Exception ex)
			{
				// On failure the exception message becomes the tooltip text.
				tooltip.Content = ex.Message;
				return;
			}
		}

		private void GridViewCell_ToolTipOpening(object sender, ToolTipEventArgs e)
		{
			var cell = sender as GridViewCell;
			if (cell == null || cell.Column.UniqueName != "PortingStatusTxt") return;

			var ddi = cell.DataContext as DisplayDDI;
			if (ddi == null || ddi.PortingStatusId != DDIPortingStatus.NP_Update_Complete)
			{
				// Setting Handled stops the tooltip from opening for DDIs in any other status.
				e.Handled = true;
			}
		}
	}
}
