/*
 * Shows a list of mobiles in a Telerik RadGridView and binds it to a MobileListViewModel taken
 * from the DataContext. The constructor wires mouse and selection events and hands the grid,
 * context menu, column chooser and filter box to the WPFGridCommonControl base.
 * Grid_DataContextChanged then stores the view model and registers this view as its layout and
 * export target. AutoGeneratingColumn replaces each generated column with an editor or combo
 * column whose item lists come from the view model's SupportData and are cached in fields. A timer
 * delays mouse-started edits so that a double-click does not open an editor, and header menu items
 * freeze columns left or right while recording their earlier positions. ExportData writes CSV, PDF
 * or XLSX, and the XLSX path rebuilds the sheet to insert subscription add-on rows under their
 * mobiles.
 */
using Caliburn.Micro;
using Events.Enums;
using Microsoft.Win32;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Controls;
using Mobiles.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Persistence.Services;
using Translations;
using WpfControls;
using WpfControls.Layout;
using MobilesPresentation = Mobiles.Presentation;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace Mobiles.Views
{
    public partial class MobileListView : WPFGridCommonControl, ISupportLayout, ISupportExport
    {
        /// <summary>
        /// Maps a column's header text to the display index the column had the first time it was
        /// frozen from the header menu. RemoveFreezeFromColumn reads it to move a right-frozen
        /// column back. An entry is added only once per header text, so later moves of the same
        /// column are not recorded, and two columns with equal headers share one entry.
        /// </summary>
        private Dictionary<string, int> ColumnsIndex = new Dictionary<string, int>();
        /// <summary>
        /// Set to true at the end of GridView_DataLoaded, after the awaited company check has
        /// completed.
        /// </summary>
        private bool dataLoaded = false;
        /// <summary>
        /// Stays true until a MouseDoubleClick sets it false. The timer tick reads it to choose
        /// between starting the deferred edit and resetting the flag.
        /// </summary>
        private bool isDoubleClick = true;
        /// <summary>
        /// While true, GridView_BeginningEdit cancels every edit and defers it to the timer. The
        /// tick sets it false just before its own BeginEdit so that edit is allowed, and each left
        /// button release sets it true again.
        /// </summary>
        private bool isEditMouseInitiated = true;
        /// <summary>
        /// One timer is shared by every deferred edit. Its Tick handler is detached and reattached
        /// on each use, so at most one subscription exists.
        /// </summary>
        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        /// <summary>
        /// Assigned in Grid_DataContextChanged. Several handlers below return early or take another
        /// path when it is null.
        /// </summary>
        private MobileListViewModel viewModel = null;
        /// <summary>
        /// Ensures the footer aggregates are installed only on the first DataLoaded that finds the
        /// status image column.
        /// </summary>
        private bool rowCountFunctionIsSet = false;

        public MobileListView()
        {
            // The lines that follow use mobilesGrid, GridContextMenu and other named XAML
            // elements, so InitializeComponent must run first.
            InitializeComponent();

            // Registers GridViewCustomPropertyProvider with Telerik's persistence service for
            // RadGridView, so saving and restoring the grid layout goes through that provider.
            ServiceProvider.RegisterPersistenceProvider<ICustomPropertyProvider>(
                typeof(RadGridView),
                new GridViewCustomPropertyProvider());
            this.mobilesGrid.SelectionChanged += MobilesGrid_SelectionChanged;
            this.mobilesGrid.MouseDoubleClick += MobilesGrid_MouseDoubleClick;
            this.mobilesGrid.MouseLeftButtonUp += MobilesGrid_MouseLeftButtonUp;

            // The row details toggle column is added in code rather than generated.
            // GridView_DataLoaded later moves it to display index 1 and sizes it.
            this.mobilesGrid.Columns.Add(new GridViewToggleRowDetailsColumn() { UniqueName = "ToggleRowDetails" });
            this.mobilesGrid.MouseDown += MobilesGrid_MouseDown;

            // These base class properties are assigned before InitializeGrid, so they are already
            // set when it runs.
            ContextMenus = GridContextMenu;
            GridView = mobilesGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = this.txtFilter;

            InitializeGrid();

            // Both fixed columns are recorded as never hidden. GridView_DataLoaded pins them as
            // the first two columns.
            this.ColumnsNotHidden.Add("ObjectStateImage");
            this.ColumnsNotHidden.Add("ToggleRowDetails");
        }

        /// <summary>
        /// Runs on every change of the current cell. It stores the cell on the view model and asks
        /// the cell to enter edit mode. A sender that is not a RadGridView, or a missing current
        /// cell, is ignored.
        /// </summary>
        public override void GridView_CurrentCellInfoChanged(object sender, GridViewCurrentCellInfoChangedEventArgs e)
        {
            RadGridView grid = sender as RadGridView;
            if (grid != null && grid.CurrentCell != null)
            {
                viewModel.gridCell = grid.CurrentCell;

                // BeginEdit raises BeginningEdit, where a mouse-started edit is cancelled and
                // retried by the timer.
                grid.CurrentCell.BeginEdit();
            }
        }

        /// <summary>
        /// Right-click handler that puts the row under the pointer into the selection before the
        /// context menu opens. It follows the same Ctrl and Shift rules as a left click, so the row
        /// menu acts on what the user expects.
        /// </summary>
        private void MobilesGrid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton == System.Windows.Input.MouseButton.Right)
            {
                FrameworkElement source = e.OriginalSource as FrameworkElement;
                // ParentOfType walks up the visual tree from the clicked element. It yields null
                // when the click lands on a header or on empty space, and then the selection is
                // left as it is.
                var row = source.ParentOfType<GridViewRow>();
                if (row != null)
                {
                    // With Ctrl held, the row is added and nothing is cleared. A row that is
                    // already selected simply stays selected.
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        this.mobilesGrid.SelectedItems.Add(row.Item);
                    }
                    else if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        // With Shift held, the range from the selection anchor to the clicked row
                        // is selected. For example, an anchor at item index 2 and a click on index
                        // 5 call SelectItemsRange(2, 5, true). A missing anchor, or an IndexOf
                        // result of -1, falls back to selecting only the clicked row.
                        var anchor = this.mobilesGrid.GetSelectionAnchorItem();
                        int anchorIndex = -1;
                        int rowIndex = -1;

                        if (anchor != null)
                        {
                            anchorIndex = mobilesGrid.Items.IndexOf(anchor);
                            rowIndex = mobilesGrid.Items.IndexOf(row.Item);
                        }

                        if (anchorIndex >= 0 && rowIndex >= 0)
                        {
                            this.mobilesGrid.SelectItemsRange(anchorIndex, rowIndex, true);
                        }
                        else
                        {
                            this.mobilesGrid.SelectedItems.Clear();
                            this.mobilesGrid.SelectedItems.Add(row.Item);
                        }
                    }
                    else if (!row.IsSelected)
                    {
                        this.mobilesGrid.SelectedItems.Clear();
                        this.mobilesGrid.SelectedItems.Add(row.Item);
                    }
                }
            }
        }

        /// <summary>
        /// Two independent checks can each set Cancel. The base handler runs afterwards in every
        /// case.
        /// </summary>
        public override void GridView_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            var mob = e.Row.Item as MobilesPresentation.Mobile;
            // For mobiles whose PrivatePerson is false, the name and the four address columns
            // cannot be edited.
            if (mob != null && !mob.PrivatePerson)
            {
                if (e.Cell.DataColumn.UniqueName == "Name" ||
                        e.Cell.DataColumn.UniqueName == "AddressStreetName" ||
                        e.Cell.DataColumn.UniqueName == "AddressHouseNumber" ||
                        e.Cell.DataColumn.UniqueName == "AddressPostalCode" ||
                        e.Cell.DataColumn.UniqueName == "AddressDistrictName"
                    )
                {
                    e.Cancel = true;
                }
            }

            // Every mouse-started edit is cancelled here and retried by the timer tick after
            // 2,500,000 ticks, which is 250 ms. Removing the handler before adding it keeps
            // repeated edits from stacking Tick subscriptions.
            if (isEditMouseInitiated)
            {
                e.Cancel = true;
                dispatcherTimer.Tick -= dispatcherTimer_Tick;
                dispatcherTimer.Tick += dispatcherTimer_Tick;
                dispatcherTimer.Interval = new TimeSpan(2_500_000L);
                dispatcherTimer.Start();
            }

            base.GridView_BeginningEdit(sender, e);
        }

        /// <summary>
        /// Decides at the end of the 250 ms window. If no double-click happened, it clears
        /// isEditMouseInitiated so that the next BeginningEdit passes, then starts editing. If a
        /// double-click did happen, it only resets isDoubleClick. Stop makes each start produce one
        /// tick. For example, a single click gives cancel, then a tick, then an edit; a
        /// double-click gives cancel, isDoubleClick false, a tick, and no edit.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (dispatcherTimer.IsEnabled && isDoubleClick)
            {
                isEditMouseInitiated = false;
                this.mobilesGrid.BeginEdit();
            }
            else
            {
                isDoubleClick = true;
            }

            dispatcherTimer.Stop();
        }

        /// <summary>
        /// Each left button release re-arms the deferral. Edits that follow the tick without
        /// another mouse release, such as keyboard edits, are not cancelled.
        /// </summary>
        private void MobilesGrid_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.isEditMouseInitiated = true;
        }

        private void MobilesGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Checked by the pending timer tick, which then skips the deferred edit.
            isDoubleClick = false;
        }

        /// <summary>
        /// Sends the grid selection to the view model as a new list. Selected items that are not
        /// Mobile are skipped, so the view model never holds the grid's live SelectedItems
        /// collection.
        /// </summary>
        private void MobilesGrid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (viewModel == null)
            {
                return;
            }

            var selectedMobiles = new List<MobilesPresentation.Mobile>();
            var selectedItems = this.mobilesGrid.SelectedItems;
            foreach (var selectedItem in selectedItems)
            {
                var mob = selectedItem as MobilesPresentation.Mobile;
                if (mob != null)
                {
                    selectedMobiles.Add(mob);
                }
            }

            viewModel.SelectedMobiles = selectedMobiles;
            viewModel.SpeedStopSelectionChanged();
        }

        /// <summary>
        /// The column arrangement runs at once. The read-only state of the PBX hidden-number column
        /// is set only after the awaited company check returns, and dataLoaded is set last.
        /// </summary>
        public async override void GridView_DataLoaded(object sender, EventArgs e)
        {
            var styleColumn = this.mobilesGrid.Columns["ObjectStateImage"];
            if (styleColumn != null)
            {
                // Moves the status image column to position 0 and freezes two columns on the left,
                // which are the status column and the toggle column moved below. The splitter is
                // hidden so users cannot drag the freeze boundary.
                this.mobilesGrid.ReorderColumns(styleColumn.DisplayIndex, 0);
                this.mobilesGrid.LeftFrozenColumnCount = 2;
                this.mobilesGrid.FrozenColumnsSplitterVisibility = Visibility.Hidden;

                // Runs only once per view, just after the status column has been moved to position
                // 0.
                if (!rowCountFunctionIsSet)
                {
                    rowCountFunctionIsSet = true;
                    SetRowCountFunction();
                }
            }

            var toggleRowDetailsColumn = this.mobilesGrid.Columns["ToggleRowDetails"];
            if (toggleRowDetailsColumn != null)
            {
                // Puts the toggle column right after the status column. Its empty header and width
                // of 26 match the status column.
                this.mobilesGrid.ReorderColumns(toggleRowDetailsColumn.DisplayIndex, 1);

                toggleRowDetailsColumn.IsFilterable = false;
                toggleRowDetailsColumn.Header = "";
                toggleRowDetailsColumn.Width = 26;
            }

            // The hidden-number column is read-only exactly when the company check returns true,
            // and editable otherwise.
            var isAnonymous = await viewModel.CheckCompanyAnonymousInboundCalls();
            if (isAnonymous)
            {
                this.mobilesGrid.Columns["PBXSetupShowHiddenNumber"].IsReadOnly = true;
            }
            else
            {
                this.mobilesGrid.Columns["PBXSetupShowHiddenNumber"].IsReadOnly = false;
            }

            this.dataLoaded = true;
        }

        /// <summary>
        /// Clears the aggregate functions of every column. It then adds two footer aggregates to
        /// the first visible column whose DisplayIndex is 2: a count of rows whose Closed is null,
        /// captioned with the translation of "Active", and a count of all rows. For example, 10
        /// rows with 3 closed show Active: 7 and Total: 10. The foundFirstM flag keeps the
        /// aggregates to that single column.
        /// </summary>
        public override void SetRowCountFunction()
        {
            var foundFirstM = false;
            foreach (var column in this.mobilesGrid.Columns)
            {
                column.AggregateFunctions.Clear();

                if (!foundFirstM && column.IsVisible && column.DisplayIndex == 2)
                {
                    foundFirstM = true;
                    var ActiveFucnctionField = new AggregateFunction<MobilesPresentation.Mobile, int>
                    {
                        AggregationExpression = mobiles => mobiles.Where(m => m.Closed == null).Count(),
                        Caption = Translation.GetTranslation("Active") + ": ",
                    };

                    var TotalFunctionField = new AggregateFunction<MobilesPresentation.Mobile, int>
                    {
                        AggregationExpression = mobiles => mobiles.Count(),
                        Caption = Translation.GetTranslation("Total") + ": ",
                    };

                    column.AggregateFunctions.Add(ActiveFucnctionField);
                    column.AggregateFunctions.Add(TotalFunctionField);
                }
            }
        }

        /// <summary>
        /// Registers this view as the view model's layout and export target and listens to its
        /// property changes before the base handler runs. When the DataContext is not a
        /// MobileListViewModel, the field becomes null.
        /// </summary>
        public override void Grid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewModel = this.DataContext as MobileListViewModel;
            if (viewModel != null)
            {
                viewModel.LayoutView = this;
                viewModel.ExportView = this;

                viewModel.PropertyChanged += ViewModel_PropertyChanged;
            }

            base.Grid_DataContextChanged(sender, e);
        }

        /// <summary>
        /// SearchText reruns the grid's text search. ExpandGroups reads the view model from the
        /// DataContext again and then expands or collapses every group to match its flag.
        /// </summary>
        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SearchText")
            {
                ApplySearchByText();
            }

            if (e.PropertyName == "ExpandGroups")
            {
                viewModel = this.DataContext as MobileListViewModel;
                if (viewModel == null)
                {
                    return;
                }
                
                if (viewModel.ExpandGroups)
                {
                    this.mobilesGrid.ExpandAllGroups();
                }
                else
                {
                    this.mobilesGrid.CollapseAllGroups();
                }
            }
        }

        /// <summary>
        /// Looks up, in the cached company list, the company whose Id equals the view model's
        /// CompanyId. It returns null when there is no view model or no match. ExportData uses it
        /// to build the file name.
        /// </summary>
        private CompanyDTO CurrentCompany
        {
            get
            {
                var listViewModel = this.DataContext as MobileListViewModel;
                if (listViewModel != null)
                {
                    return GetCompanies().FirstOrDefault((CompanyDTO c) => c.Id == listViewModel.CompanyId);
                }

                return null;
            }
        }

        /// <summary>
        /// Cache of subscriptions for the subscription combo column. It is reloaded whenever it is
        /// null or empty, so an empty SupportData list is read again on every call, and the method
        /// never returns null.
        /// </summary>
        private List<SubscriptionDTO> subscriptions = new List<SubscriptionDTO>();
        private List<SubscriptionDTO> GetSubscriptions()
        {
            if (subscriptions == null || !subscriptions.Any())
            {
                var listViewModel = this.DataContext as MobileListViewModel;
                if (listViewModel != null)
                {
                    subscriptions = listViewModel.SupportData.WLSubscriptions;
                }

                if (subscriptions == null)
                {
                    subscriptions = new List<SubscriptionDTO>();
                }
            }

            return subscriptions;
        }

        /// <summary>
        /// Every value of the enum in declaration order, used as the combo items for the SMS
        /// gateway column.
        /// </summary>
        private List<SMSGatewayAccess> GetSMSGateways()
        {
            return Enum.GetValues(typeof(SMSGatewayAccess)).Cast<SMSGatewayAccess>().ToList();
        }

        /// <summary>
        /// Every VoicemailType value in declaration order, used as the combo items for the
        /// voicemail type column.
        /// </summary>
        private List<VoicemailType> GetVoicemailTypes()
        {
            return Enum.GetValues(typeof(VoicemailType)).Cast<VoicemailType>().ToList();
        }

        /// <summary>
        /// Cache of companies, reloaded the same way as the subscriptions cache. It feeds both the
        /// invoice company combo and CurrentCompany.
        /// </summary>
        private List<CompanyDTO> companies = new List<CompanyDTO>();
        private List<CompanyDTO> GetCompanies()
        {
            if (companies == null || !companies.Any())
            {
                var listViewModel = this.DataContext as MobileListViewModel;
                if (listViewModel != null)
                {
                    companies = listViewModel.SupportData.WLCompanies;
                }

                if (companies == null)
                {
                    companies = new List<CompanyDTO>();
                }
            }

            return companies;
        }

        /// <summary>
        /// Per-mobile cache of order id choices, keyed by the mobile's Id. Each Id is filled once
        /// and never refreshed, so later changes to SupportData.Orders are not seen for mobiles
        /// already shown.
        /// </summary>
        private Dictionary<int?, List<int?>> orderIds = new Dictionary<int?, List<int?>>();
        /// <summary>
        /// Builds the order combo choices for one mobile. The mobile's own InvoiceOrderId comes
        /// first when it is set and missing from SupportData.Orders, followed by every order id.
        /// For example, orders 5 and 6 with InvoiceOrderId 9 give [9, 5, 6], and with
        /// InvoiceOrderId 5 give [5, 6]. Without a view model the list holds only the mobile's own
        /// id, or nothing.
        /// </summary>
        private List<int?> GetOrderIds(MobilesPresentation.Mobile mobile)
        {
            if (!orderIds.ContainsKey(mobile.Id))
            {
                var listViewModel = this.DataContext as MobileListViewModel;
                // The entry is created before it is filled, so an empty result is cached as well.
                orderIds[mobile.Id] = new List<int?>();

                if (listViewModel != null)
                {
                    var orderIdsInOrderList = listViewModel.SupportData.Orders.Select((OrderDTO o) => (int?)o.Id);

                    //If the mobile is connected to an order, then add the associated order,
                    //if the order has not been added previously.
                    if (mobile.InvoiceOrderId.HasValue && !orderIdsInOrderList.Contains(mobile.InvoiceOrderId.Value))
                    {
                        orderIds[mobile.Id].Add(mobile.InvoiceOrderId);
                    }

                    orderIds[mobile.Id].AddRange(orderIdsInOrderList);
                }
                else if (mobile.InvoiceOrderId.HasValue)
                {
                    orderIds[mobile.Id].Add(mobile.InvoiceOrderId);
                }
            }

            return orderIds[mobile.Id];
        }

        /// <summary>
        /// Read by the roaming limit column each time it decides whether a cell is read-only. It is
        /// false while no view model is attached.
        /// </summary>
        public bool CanUserChangeRoamingLimit
        {
            get
            {
                return viewModel != null ? viewModel.CanUserChangeRoamingLimit : false;
            }
        }

        /// <summary>
        /// The base handler runs first, and then e.Column is replaced according to the property's
        /// UniqueName. After that, every column gets the grid column style and a header context
        /// menu. Every column is also hidden unless its property carries a Display attribute whose
        /// Order is not 0.
        /// </summary>
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            base.AutoGeneratingColumn(sender, e);

            PropertyDescriptor propDesc = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            if (e.Column.UniqueName == "InvoiceRoamingLimit")
            {
                // The first lambda gives an empty string for mobiles whose NetworkOperator differs
                // from the one value compared here, and null for the others. The second lambda
                // makes the cell read-only when the user may not change roaming limits or the
                // operator differs.
                var roamingLimitColumn = new CustomTextColumn<MobilesPresentation.Mobile>(
                    m => m.NetworkOperator != NetworkOperator.Telmore ? string.Empty : null,
                    m => !CanUserChangeRoamingLimit || m.NetworkOperator != NetworkOperator.Telmore);
                roamingLimitColumn.DataMemberBinding = new Binding(e.Column.UniqueName);
                roamingLimitColumn.Header = propDesc.DisplayName;
                roamingLimitColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = roamingLimitColumn;
            }
            else if (e.Column.UniqueName == "Closed")
            {
                // The dialog texts depend on whether Closed has a value. Confirming toggles the
                // value: a set Closed becomes null, which reopens the mobile, and a null Closed
                // becomes today's UTC date.
                var closedColumn = new SetDateDialogColumn<MobileDTO>(
                    m => m.Closed.HasValue ?
                        "Er du sikker på at du vil genåbne mobilen?" :
                        "Er du sikker på at du vil lukke mobilen?",
                    m => m.Closed.HasValue ?
                        "Åben Mobil" :
                        "Luk Mobil",
                    m => m.Closed = m.Closed.HasValue ? null : (DateTime?)DateTime.UtcNow.Date);
                closedColumn.DataMemberBinding = new Binding("Closed");
                closedColumn.Header = propDesc.DisplayName;
                closedColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = closedColumn;
            }
            else if (e.Column.UniqueName == "Extension")
            {
                var extensionColumn = new CustomPropertyEditColumn();
                extensionColumn.DataMemberBinding = new Binding("Extension");
                extensionColumn.DataEditBinding = new Binding("Extension");
                extensionColumn.Header = propDesc.DisplayName;
                extensionColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = extensionColumn;
            }
            else if (e.Column.UniqueName == "EmployeeName")
            {
                // Each row's combo lists the mobile's own employees, shows their Name, and stores
                // the chosen Id in EmployeeId.
                var employeeNameColumn = new DynamicComboBoxColumn<MobilesPresentation.Mobile, int?>(m => m.GetEmployees(), "Name", "Id", m => m.EmployeeId, true);
                employeeNameColumn.DataMemberBinding = new Binding("EmployeeName");
                employeeNameColumn.Header = propDesc.DisplayName;
                employeeNameColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = employeeNameColumn;
            }
            else if (e.Column.UniqueName == "SubscriptionName")
            {
                // Subscriptions are shown by Name and stored by AbbType. The view model's
                // selection and drop-down handlers are attached only if the column is editable and
                // a view model exists when the column is generated.
                var subscriptionNameColumn = new DynamicComboBoxColumn<MobilesPresentation.Mobile, int>(GetSubscriptions, "Name", "AbbType", m => m.AbbType, false);
                subscriptionNameColumn.DataMemberBinding = new Binding("SubscriptionName");
                subscriptionNameColumn.Header = propDesc.DisplayName;
                subscriptionNameColumn.IsReadOnly = propDesc.IsReadOnly;
                if (!subscriptionNameColumn.IsReadOnly && viewModel != null)
                {
                    subscriptionNameColumn.SelectionChanged += new SelectionChangedEventHandler(viewModel.SubscriptionSelectionChanged);
                    subscriptionNameColumn.DropDownClosed += new EventHandler(viewModel.SubscriptionDropDownClosed);
                }
                e.Column = subscriptionNameColumn;
            }
            else if (e.Column.UniqueName == "InvoiceCompanyName")
            {
                // Companies are shown by Name, and the chosen Id is written to
                // InvoiceInvoiceCompanyId.
                var companyNameColumn = new DynamicComboBoxColumn<MobilesPresentation.Mobile, int?>(GetCompanies, "Name", "Id", m => m.InvoiceInvoiceCompanyId, true);
                companyNameColumn.DataMemberBinding = new Binding("InvoiceCompanyName");
                companyNameColumn.Header = propDesc.DisplayName;
                companyNameColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = companyNameColumn;
            }
            else if (e.Column.UniqueName == "SMSGatewayAccess")
            {
                // Enum combos take their items from the helper above and bind directly to the enum
                // property.
                var SMSGatewayAccessColumn = new DynamicComboBoxColumn<MobilesPresentation.Mobile, SMSGatewayAccess>(GetSMSGateways, m => m.SMSGatewayAccess, false);
                SMSGatewayAccessColumn.DataMemberBinding = new Binding("SMSGatewayAccess");
                SMSGatewayAccessColumn.Header = propDesc.DisplayName;
                SMSGatewayAccessColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = SMSGatewayAccessColumn;
            }
            else if (e.Column.UniqueName == "FeaturesVoicemailType")
            {
                var FeaturesVoicemailTypeColumn = new DynamicComboBoxColumn<MobilesPresentation.Mobile, VoicemailType>(GetVoicemailTypes, m => m.FeaturesVoicemailType, false);
                FeaturesVoicemailTypeColumn.DataMemberBinding = new Binding("FeaturesVoicemailType");
                FeaturesVoicemailTypeColumn.Header = propDesc.DisplayName;
                FeaturesVoicemailTypeColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = FeaturesVoicemailTypeColumn;
            }
            else if (e.Column.UniqueName == "InvoiceOrderIdText")
            {
                // Each mobile gets its own order list from GetOrderIds, bound to InvoiceOrderId.
                var companyNameColumn = new DynamicComboBoxColumn<MobilesPresentation.Mobile, int?>(GetOrderIds, m => m.InvoiceOrderId, false);
                companyNameColumn.DataMemberBinding = new Binding("InvoiceOrderIdText");
                companyNameColumn.Header = propDesc.DisplayName;
                companyNameColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = companyNameColumn;
            }
            else if (e.Column.UniqueName == "VoiceMailLanguage")
            {
                // The view model is captured when the column is generated. The lambda reads
                // SupportData.VMLanguage each time the combo asks for items.
                var listViewModel = this.DataContext as MobileListViewModel;
                var voiceMailLanguageColumn = new DynamicComboBoxColumn<MobilesPresentation.Mobile, string>(f => listViewModel.SupportData.VMLanguage, m => m.VoiceMailLanguage, false);
                voiceMailLanguageColumn.DataMemberBinding = new Binding("VoiceMailLanguage");
                voiceMailLanguageColumn.Header = propDesc.DisplayName;
                voiceMailLanguageColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = voiceMailLanguageColumn;
            }
            else if (e.Column.UniqueName == "ObjectStateImage")
            {
                // Status image column: fixed at 26 wide and cannot be reordered, filtered or
                // resized, so it stays a narrow first column.
                var styleColumn = new GridViewImageColumn();
                styleColumn.DataMemberBinding = new Binding("ObjectStateImage");
                styleColumn.ImageStretch = System.Windows.Media.Stretch.None;
                styleColumn.Header = "";
                styleColumn.IsReorderable = false;
                styleColumn.IsFilterable = false;
                styleColumn.Width = 26;
                styleColumn.IsResizable = false;

                e.Column = styleColumn;
            }
            else if (e.Column.UniqueName == "PortingPortDate")
            {
                // The generated column is kept, and "d" formats the date in the culture's short
                // date pattern.
                e.Column.Header = propDesc.DisplayName;
                ((GridViewDataColumn)e.Column).DataFormatString = "d";
            }
            else if (e.Column.UniqueName == "PortingExportConfirmedDate")
            {
                e.Column.Header = propDesc.DisplayName;
                ((GridViewDataColumn)e.Column).DataFormatString = "d";
            }
            else if (e.Column.UniqueName == "PortingExportTransDate")
            {
                // PortingExportTransDate gets a new plain data column with the short date format
                // instead of the generated one.
                GridViewDataColumn styleColumn = new GridViewDataColumn();
                styleColumn.Header = propDesc.DisplayName;
                styleColumn.DataMemberBinding = new Binding("PortingExportTransDate");
                styleColumn.DataFormatString = "d";
                styleColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = styleColumn;
            }
            else
            {
                // Any other property becomes an editable text column bound to the property of the
                // same name.
                var customPropertyEditColumn = new CustomPropertyEditColumn();
                customPropertyEditColumn.Header = propDesc.DisplayName;
                customPropertyEditColumn.DataMemberBinding = new Binding(e.Column.UniqueName);
                customPropertyEditColumn.IsReadOnly = propDesc.IsReadOnly;
                e.Column = customPropertyEditColumn;
                e.Column.Header = propDesc.DisplayName;
            }

            e.Column.Style = Resources["MobilesGridColumnStyle"] as Style;

            // Each column gets its own ContextMenu showing the current HeaderContextMenuItems,
            // which is then rebuilt for the next column. Each column therefore keeps a separate
            // collection, and FreezeChecker relies on that because the checked freeze side is
            // stored per column.
            e.Column.ContextMenu = new ContextMenu();
            e.Column.ContextMenu.ItemsSource = this.HeaderContextMenuItems;
            InitializeHeaderContextMenuItems();

            // GetOrder returns null when Order was never set. Null is not 0, so such a column
            // stays visible, and only a missing attribute or an explicit Order of 0 hides the
            // column.
            var attr = propDesc.Attributes[typeof(DisplayAttribute)];
            if (attr == null || (attr as DisplayAttribute).GetOrder() == 0)
            {
                HideColumn(e.Column);
            }
        }

        /// <summary>
        /// Row menu entries. Their Ids are matched in GridContextMenu_Opened and
        /// GridContextMenu_ItemClick.
        /// </summary>
        public override void InitializeRowContextMenuItems()
        {
            this.RowContextMenuItems = new ObservableCollection<ContextMenuItem>
            {
                new ContextMenuItem
                {
                    Id = "NetworkOperatorLog",
                    OriginalText = "Operator log",
                },
                new ContextMenuItem
                {
                    Id = "History",
                    OriginalText = "History",
                },
                new ContextMenuItem
                {
                    Id = "GroupUpdate",
                    OriginalText = "Group Update",
                }
            };
        }

        /// <summary>
        /// Header menu entries. The three Freeze sub-items share RadioGroup "1", which lets
        /// FreezeChecker find the side the column was on before.
        /// </summary>
        public override void InitializeHeaderContextMenuItems()
        {
            this.HeaderContextMenuItems = new ObservableCollection<ContextMenuItem>
            {
                new ContextMenuItem
                {
                    Id = "GroupColumn",
                    OriginalText = "Group by this column",
                },
                new ContextMenuItem
                {
                    Id = "ColumnChooser",
                    OriginalText = "Column Chooser"
                },
                new ContextMenuItem
                {
                    Id = "HideColumn",
                    OriginalText = "Hide Column"
                },
                new ContextMenuItem
                {
                    Id = "Freeze",
                    OriginalText = "Freeze",
                    SubItems =
                    {
                        new ContextMenuItem
                        {
                            Id = "removeFreeze",
                            OriginalText = "Remove freeze from column",
                            RadioGroup = "1",
                            IsCheckable = true,
                            IsChecked = false,
                        },
                        new ContextMenuItem
                        {
                            Id = "FreezeColumnLeft",
                            OriginalText = "Freeze to the left",
                            RadioGroup = "1",
                            IsCheckable = true,
                            IsChecked = false,
                        },
                        new ContextMenuItem
                        {
                            Id = "FreezeColumnRight",
                            OriginalText = "Freeze to the right",
                            RadioGroup = "1",
                            IsCheckable = true,
                            IsChecked = false,
                        },
                    }
                }
            };
        }

        /// <summary>
        /// A right-click on a header other than the two fixed columns shows that column's menu with
        /// translated texts. Anywhere else, the row menu is shown: Group Update needs a selection,
        /// and History and Operator log need a clicked cell.
        /// </summary>
        public override void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            if (this.ClickedHeader != null && this.ClickedHeader.Column.UniqueName != "ObjectStateImage" &&
                this.ClickedHeader.Column.UniqueName != "ToggleRowDetails")
            {
                foreach (ContextMenuItem item in this.ClickedHeader.Column.ContextMenu.Items)
                {
                    item.Text = Translation.GetTranslation(item.OriginalText);

                    if (item.SubItems != null && item.SubItems.Any())
                    {
                        foreach (var subItem in item.SubItems)
                        {
                            subItem.Text = Translation.GetTranslation(subItem.OriginalText);
                        }
                    }
                }

                this.GridContextMenu.ItemsSource = this.ClickedHeader.Column.ContextMenu.Items;
                this.GridContextMenu.Visibility = Visibility.Visible;
            }
            else
            {
                // First is used for these two entries because they are never removed from the
                // collection.
                var groupUpdateItem = this.RowContextMenuItems.Where(x => x.Id == "GroupUpdate").First();
                groupUpdateItem.IsEnabled = this.mobilesGrid.SelectedItems != null && this.mobilesGrid.SelectedItems.Any();

                var historyItem = this.RowContextMenuItems.Where(x => x.Id == "History").First();
                historyItem.IsEnabled = this.ClickedCell != null;

                var networkLogItem = this.RowContextMenuItems.Where(x => x.Id == "NetworkOperatorLog").FirstOrDefault();
                if (networkLogItem != null)
                {
                    networkLogItem.IsEnabled = this.ClickedCell != null;
                    // Removing the operator log entry changes the shared collection itself, so it
                    // stays gone on later openings even if the view model changes.
                    if (viewModel == null)
                    {
                        this.RowContextMenuItems.Remove(networkLogItem);
                    }
                    else if (viewModel != null && !viewModel.CanShowOpeatorLog)
                    {
                        this.RowContextMenuItems.Remove(networkLogItem);
                    }
                }

                this.GridContextMenu.ItemsSource = this.RowContextMenuItems;
                this.GridContextMenu.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs the action chosen by the clicked menu entry's Id. It reads the entry from the
        /// RadMenuItem's DataContext.
        /// </summary>
        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            RadMenuItem item = e.OriginalSource as RadMenuItem;
            ContextMenuItem contextMenuItem = (item as FrameworkElement).DataContext as ContextMenuItem;

            switch (contextMenuItem.Id)
            {
                case "ColumnChooser":
                    {
                        this.containerColumnChooser.Visibility = Visibility.Visible;
                    }
                    break;
                case "HideColumn":
                    {
                        if (this.ClickedHeader != null)
                        {
                            if (this.ClickedHeader.Column != null)
                            {
                                HideColumn(ClickedHeader.Column);
                            }
                        }
                    }
                    break;
                case "GroupColumn":
                    {
                        if (this.ClickedHeader != null)
                        {
                            if (this.ClickedHeader.Column != null)
                            {
                                // Adding a ColumnGroupDescriptor groups the grid by the clicked
                                // column.
                                ColumnGroupDescriptor columnGroup = new ColumnGroupDescriptor();
                                columnGroup.Column = this.ClickedHeader.Column;
                                this.mobilesGrid.GroupDescriptors.Add(columnGroup);
                            }
                        }
                    }
                    break;
                case "GroupUpdate":
                    {
                        // Selected items are converted with as, so an item that is not a Mobile is
                        // passed on as a null entry.
                        var mobiles = new List<MobilesPresentation.Mobile>();
                        foreach (var selectedItem in mobilesGrid.SelectedItems)
                        {
                            mobiles.Add(selectedItem as MobilesPresentation.Mobile);
                        }

                        viewModel.ShowGroupUpdate(mobiles);
                    }
                    break;
                case "History":
                    {
                        if (this.ClickedCell != null)
                        {
                            viewModel.ShowHistory(this.ClickedCell.DataContext as MobilesPresentation.Mobile);
                        }
                    }
                    break;
                case "NetworkOperatorLog":
                    {
                        if (this.ClickedCell != null)
                        {
                            viewModel.ShowNetworkLog(this.ClickedCell.DataContext as MobilesPresentation.Mobile);
                        }
                    }
                    break;
                case "FreezeColumnLeft":
                    {
                        if (this.ClickedHeader != null && this.ClickedHeader.Column != null)
                        {
                            // FreezeChecker returns the side the column was frozen on before, or
                            // an empty string, and updates the radio checks. The freeze method
                            // then uses that side to adjust the frozen counts.
                            string freezeSide = FreezeChecker(contextMenuItem);

                            FreezeColumnsLeft(freezeSide);
                        }
                    }
                    break;
                case "FreezeColumnRight":
                    {
                        if (this.ClickedHeader != null && this.ClickedHeader.Column != null)
                        {
                            string freezeSide = FreezeChecker(contextMenuItem);

                            FreezeColumnsRight(freezeSide);
                        }
                    }
                    break;
                case "removeFreeze":
                    {
                        if (this.ClickedHeader != null && this.ClickedHeader.Column != null)
                        {
                            string freezeSide = FreezeChecker(contextMenuItem);

                            RemoveFreezeFromColumn(freezeSide);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the Id of the freeze entry that was checked before this click, and leaves only
        /// the clicked entry checked. For example, a column frozen left and then set to right
        /// returns "FreezeColumnLeft". An unfrozen column returns an empty string.
        /// </summary>
        private string FreezeChecker(ContextMenuItem item)
        {
            string freezeSideChecked = "";

            // The clicked item is cleared first, so choosing the side that is already checked is
            // not found in the loop. It is found through IsFrozen below instead, which returns the
            // same side and makes the freeze call do nothing.
            item.IsChecked = false;

            //This loop finds out if any of items of the radio group is checked.
            //If none is found, we know that the column was not previously freezed.
            foreach (ContextMenuItem check in this.ClickedHeader.Column.ContextMenu.ItemsSource)
            {
                if (check.Id == "Freeze")
                {
                    foreach (var i in check.SubItems)
                    {
                        if (i.RadioGroup == item.RadioGroup && i.IsChecked)
                        {
                            freezeSideChecked = i.Id;
                            i.IsChecked = false;
                        }
                    }
                }
            }

            // No sibling was checked but the column is frozen, so it was already on the clicked side.
            if (freezeSideChecked == "" && this.ClickedHeader.Column.IsFrozen)
            {
                freezeSideChecked = item.Id;
            }

            item.IsChecked = true;

            return freezeSideChecked;
        }

        /// <summary>
        /// Unfreezing from the left lowers the left count and places the column right after the
        /// remaining left-frozen columns. For example, with 3 frozen, the count becomes 2 and the
        /// column goes to index 2. Unfreezing from the right restores the index saved in
        /// ColumnsIndex. A column that is not frozen, or an empty side, leaves the layout
        /// unchanged.
        /// </summary>
        private void RemoveFreezeFromColumn(string freezeSide)
        {
            if (this.ClickedHeader.Column.IsFrozen)
            {
                if (freezeSide == "FreezeColumnLeft")
                {
                    this.mobilesGrid.LeftFrozenColumnCount--;
                    ClickedHeader.Column.DisplayIndex = this.mobilesGrid.LeftFrozenColumnCount;
                }

                else if (freezeSide == "FreezeColumnRight")
                {
                    this.mobilesGrid.RightFrozenColumnCount--;
                    ClickedHeader.Column.DisplayIndex = ColumnsIndex[this.ClickedHeader.Column.Header.ToString()];
                }
            }
        }

        /// <summary>
        /// Does nothing when the column is already frozen on the right. Otherwise it records the
        /// column's original index once, releases a left freeze if there was one, and places the
        /// column just before the right-frozen columns already there. With 20 columns, the first
        /// right-frozen column goes to index 19 and the next to 18.
        /// </summary>
        private void FreezeColumnsRight(string wasFreezedLeft)
        {
            if (wasFreezedLeft == "FreezeColumnRight")
            {
                return;
            }

            if (!ColumnsIndex.ContainsKey(this.ClickedHeader.Column.Header.ToString()))
            {
                ColumnsIndex.Add(this.ClickedHeader.Column.Header.ToString(), this.ClickedHeader.Column.DisplayIndex);
            }

            if (wasFreezedLeft == "FreezeColumnLeft")
            {
                this.mobilesGrid.LeftFrozenColumnCount--;
            }

            this.mobilesGrid.RightFrozenColumnCount++;
            ClickedHeader.Column.DisplayIndex = this.mobilesGrid.Columns.Count - this.mobilesGrid.RightFrozenColumnCount;
        }

        /// <summary>
        /// Mirrors FreezeColumnsRight, but the column goes to index 0, ahead of the columns already
        /// frozen on the left, including the status column placed there on load.
        /// </summary>
        private void FreezeColumnsLeft(string wasFreezedRight)
        {
            if (wasFreezedRight == "FreezeColumnLeft")
            {
                return;
            }

            if (!ColumnsIndex.ContainsKey(this.ClickedHeader.Column.Header.ToString()))
            {
                ColumnsIndex.Add(this.ClickedHeader.Column.Header.ToString(), this.ClickedHeader.Column.DisplayIndex);
            }

            if (wasFreezedRight == "FreezeColumnRight")
            {
                this.mobilesGrid.RightFrozenColumnCount--;
            }

            this.mobilesGrid.LeftFrozenColumnCount++;
            ClickedHeader.Column.DisplayIndex = 0;
        }

        /// <summary>
        /// After the search runs, if exactly one row remains visible, it becomes the view model's
        /// SelectedMobile.
        /// </summary>
        private void txtSearchText_TextChanged(
            object sender,
            TextChangedEventArgs e)
        {
            ApplySearchByText();
            if (this.mobilesGrid.Items.Count == 1)
            {
                viewModel.SelectedMobile = this.mobilesGrid.Items[0] as MobilesPresentation.Mobile;
            }
        }

        /// <summary>
        /// Runs Telerik's SearchByText command on the grid with the text box contents.
        /// </summary>
        private void ApplySearchByText()
        {
            RoutedUICommand command = RadGridViewCommands.SearchByText as RoutedUICommand;
            command.Execute(this.txtSearchText.Text, this.mobilesGrid);
        }

        /// <summary>
        /// Ctrl+F is marked handled so it does not reach the grid. Ctrl+S commits a row being
        /// edited but leaves the event unhandled. Up or Down during a cell edit queues a move, a
        /// select and a BeginEdit, so editing continues in the same column of the next or previous
        /// row.
        /// </summary>
        private void mobilesGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && Keyboard.IsKeyDown(Key.F))
            {
                e.Handled = true;
            }

            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && Keyboard.IsKeyDown(Key.S))
            {
                if (this.mobilesGrid.RowInEditMode != null)
                {
                    this.mobilesGrid.CommitEdit();
                }
            }
            else if (this.mobilesGrid.CurrentCell != null && this.mobilesGrid.CurrentCell.IsInEditMode
                && e.Key == Key.Down)
            {
                this.mobilesGrid.PendingCommands.Add(RadGridViewCommands.MoveDown);
                this.mobilesGrid.PendingCommands.Add(RadGridViewCommands.SelectCurrentUnit);
                this.mobilesGrid.PendingCommands.Add(RadGridViewCommands.BeginEdit);
                this.mobilesGrid.ExecutePendingCommand();
            }
            else if (this.mobilesGrid.CurrentCell != null && this.mobilesGrid.CurrentCell.IsInEditMode
                && e.Key == Key.Up)
            {
                this.mobilesGrid.PendingCommands.Add(RadGridViewCommands.MoveUp);
                this.mobilesGrid.PendingCommands.Add(RadGridViewCommands.SelectCurrentUnit);
                this.mobilesGrid.PendingCommands.Add(RadGridViewCommands.BeginEdit);
                this.mobilesGrid.ExecutePendingCommand();
            }
        }

        /// <summary>
        /// True while subscriptionAddonsGrid_Deleting is handling an add-on deletion. The mobile
        /// deletion handler then returns at once, leaving that event alone.
        /// </summary>
        private bool deletingAddon = false;
        /// <summary>
        /// Cancels the grid's own removal. With a view model attached, the view model deletes the
        /// mobiles; without one, each mobile is only marked with the Deleted object state.
        /// </summary>
        private async void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            if (deletingAddon) return;

            e.Cancel = true;
            if (viewModel != null)
            {
                var mobilesToDelete = e.Items.Cast<MobilesPresentation.Mobile>().ToList();
                await viewModel.DeleteSelectedMobiles(mobilesToDelete);
            }
            else
            {
                e.Items.Cast<MobilesPresentation.Mobile>().ToList().ForEach(m => m.SetObjectState(MobilesPresentation.MobilesObjectState.Deleted));
            }
        }

        /// <summary>
        /// Only Xlsx, Csv and Pdf are handled, and every other format does nothing. Invalid file
        /// name characters in the company name are removed by splitting on them and joining the
        /// parts with spaces, so a name "A/B" gives "Mobiler (A B).xlsx".
        /// </summary>
        public override void ExportData(ExportDataFormat format, bool grouping)
        {
            switch (format)
            {
                case ExportDataFormat.Xlsx:
                case ExportDataFormat.Csv:
                case ExportDataFormat.Pdf:
                    {
                        var extension = format.ToString().ToLower();
                        var delimiter = ";";
                        var grid = this.mobilesGrid;
                        var sfd = new SaveFileDialog { DefaultExt = extension };
                        var currentCompany = CurrentCompany;
                        if (currentCompany != null && !string.IsNullOrWhiteSpace(currentCompany.Name))
                        {
                            sfd.FileName = "Mobiler (" + string.Join(" ", currentCompany.Name.Split(Path.GetInvalidFileNameChars())) + ")." + extension;
                        }
                        else
                        {
                            sfd.FileName = "Mobiler." + extension;
                        }

                        switch (format)
                        {
                            case ExportDataFormat.Xlsx:
                                sfd.Title = "Mobiler Eksport til excel";
                                sfd.Filter = "Excel Fil (*." + extension + ")|*." + extension;
                                break;
                            case ExportDataFormat.Pdf:
                                sfd.Title = "Mobiler Eksport til pdf";
                                sfd.Filter = "Pdf Fil (*." + extension + ")|*." + extension;
                                break;
                            case ExportDataFormat.Csv:
                                sfd.Title = "Mobiler Eksport til csv";
                                sfd.Filter = "Csv Fil (*." + extension + ")|*." + extension;
                                break;
                        }

                        // The export runs only when the user confirms the dialog.
                        if (sfd.ShowDialog() == true)
                        {
                            var options = new GridViewDocumentExportOptions { ShowColumnHeaders = true };
                            // The status image column is excluded for the document exports. CSV
                            // uses separate options, so CsvElementExporting drops that column
                            // instead.
                            options.ExcludedColumns.Add(grid.Columns["ObjectStateImage"]);
                            using (Stream stream = sfd.OpenFile())
                            {
                                switch (format)
                                {
                                    case ExportDataFormat.Xlsx:
                                        ExportToExcel(grid, options, stream, grouping);
                                        break;
                                    case ExportDataFormat.Pdf:
                                        grid.ExportToPdf(stream, options);
                                        break;
                                    case ExportDataFormat.Csv:
                                        GridViewCsvExportOptions csvOptions = new GridViewCsvExportOptions();
                                        csvOptions.ColumnDelimiter = delimiter;
                                        csvOptions.Format = ExportFormat.Csv;
                                        csvOptions.ShowColumnHeaders = true;
                                        csvOptions.Encoding = Encoding.UTF8;
                                        // The CSV handler is attached only for this one export, so
                                        // other exports are not affected.
                                        grid.ElementExporting += CsvElementExporting;
                                        grid.Export(stream, csvOptions);
                                        grid.ElementExporting -= CsvElementExporting;
                                        break;
                                }
                            }

                            // The file is opened with its default application after the using
                            // block has closed the stream. Failures to open it are only written to
                            // debug output.
                            try
                            {
                                Process.Start(sfd.FileName);
                            }
                            catch (Exception fileOpenExeption)
                            {
                                Debug.WriteLine(fileOpenExeption);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Exports the grid to a workbook, then copies it value by value into a new sheet named
        /// "Data". During the copy, it inserts under each expandable mobile a header row and one
        /// row per subscription add-on. Group headers and add-on blocks are rebuilt as row outline
        /// levels. The original sheet is removed and the workbook is written to the stream as XLSX.
        /// </summary>
        private void ExportToExcel(RadGridView grid, GridViewDocumentExportOptions option, Stream stream, bool grouping)
        {
            var addons = new Dictionary<string, MobilesPresentation.Mobile>();
            var viewModel = grid.DataContext as MobileListViewModel;
            if (viewModel != null)
            {
                // Mobiles with IsExpandable are keyed by their Id as a string, so exported rows
                // can be matched through the text in the sheet's Id column.
                addons = viewModel.Mobiles.Where(m => m.IsExpandable).ToDictionary(m => m.Id.ToString(), m => m);
            }
            var HasAddons = viewModel != null && addons.Any();

            var shouldDisableId = false;
            GridViewColumn changeIdColumn = null;
            if (HasAddons)
            {
                // The Id column is needed to match rows to add-ons. If it is hidden, it is shown
                // for the export, hidden again afterwards, and removed from the new sheet at the
                // end.
                changeIdColumn = grid.Columns["Id"];
                if (!changeIdColumn.IsVisible)
                {
                    shouldDisableId = true;
                    ShowColumn(changeIdColumn);
                }
            }

            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook;
            // With grouping, group header cells get the group key as text. Without grouping, the
            // group descriptors are removed for the export and added back afterwards, so the
            // workbook has flat rows while the grid keeps its grouping.
            if (grouping)
            {
                grid.ElementExportingToDocument += XlsxElementExportingToDocument;
                workbook = grid.ExportToWorkbook(option);
                grid.ElementExportingToDocument -= XlsxElementExportingToDocument;
            }
            else
            {
                var tmpGroupDescriptors = new GroupDescriptorCollection();
                tmpGroupDescriptors.AddRange(grid.GroupDescriptors);
                grid.GroupDescriptors.Clear();
                workbook = grid.ExportToWorkbook(option);
                grid.GroupDescriptors.AddRange(tmpGroupDescriptors);
            }

            if (shouldDisableId)
            {
                HideColumn(changeIdColumn);
            }

            var sheet = workbook.ActiveWorksheet;

            // Scans the header row. idIndex is the first non-empty header and dataEnd is one past
            // it. maxColumn is the column before the first empty header that follows the data. For
            // example, an empty column 0, headers in columns 1 to 5 and an empty column 6 give
            // dataEnd 2, idIndex 1 and maxColumn 5.
            var dataEnd = 0;
            int idIndex = 0;
            int maxColumn = 0;

            for (int g = 0; g < sheet.Columns.Count; g++)
            {
                var ColHeader = sheet.Cells[0, g].GetValue().Value.RawValue as string;
                if (string.IsNullOrWhiteSpace(ColHeader))
                {
                    if (dataEnd > 0)
                    {
                        maxColumn = g - 1;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (dataEnd == 0)
                {
                    dataEnd = g + 1;
                    idIndex = g;
                }

                // idIndex is the first header column unless add-ons exist and an "Id" header is
                // found. Every later row test reads the Id from this column.
                if (HasAddons)
                {
                    if (ColHeader == "Id")
                    {
                        idIndex = g;
                    }
                }
            }

            // The new sheet receives pasted values only, so formatting from the exported sheet is
            // not carried over.
            var SubAddonsSheet = workbook.Worksheets.Add();
            SubAddonsSheet.Name = "Data";
            int currentAddRow = 0;
            // This light blue fill is used for the header row, the group header cells and the
            // add-on header rows.
            System.Windows.Media.Color rowcolour = System.Windows.Media.Color.FromRgb(217, 231, 249);
            Telerik.Windows.Documents.Spreadsheet.Model.IFill OrangeHeaderColor = new Telerik.Windows.Documents.Spreadsheet.Model.PatternFill(Telerik.Windows.Documents.Spreadsheet.Model.PatternType.Solid, rowcolour, rowcolour);
            // mergeIndexes holds, for each outline level, the new sheet row where the open group's
            // content starts, or -1 once that group is closed. groups collects, for each level,
            // the row ranges that get that outline.
            Dictionary<int, int> mergeIndexes = new Dictionary<int, int>();
            Dictionary<int, List<Telerik.Windows.Documents.Spreadsheet.Model.CellRange>> groups = new Dictionary<int, List<Telerik.Windows.Documents.Spreadsheet.Model.CellRange>>();
            bool lastRowEmpty = false;
            bool continueLoop = false;
            // The copy stops once two rows in a row have no Id. continueLoop is set on the second
            // such row.
            for (int j = 0; j < sheet.Rows.Count && !continueLoop; j++)
            {
                // The source row's outline level is also its indent column, which is where a group
                // header's merged cell starts.
                var outlineLevel = sheet.Rows[j].GetOutlineLevel().Value;
                var cell = new Telerik.Windows.Documents.Spreadsheet.Model.CellIndex(j, outlineLevel);

                // A merged cell marks a group header. Only that one cell is copied, and it is
                // styled like a header.
                if (sheet.Cells.GetIsMerged(cell))
                {
                    lastRowEmpty = false;
                    Telerik.Windows.Documents.Spreadsheet.Model.CellRange cr = new Telerik.Windows.Documents.Spreadsheet.Model.CellRange(j, outlineLevel, j, outlineLevel);
                    Telerik.Windows.Documents.Spreadsheet.Model.WorksheetFragment range = sheet.Cells[cr].Copy();
                    Telerik.Windows.Documents.Spreadsheet.Model.PasteOptions options = new Telerik.Windows.Documents.Spreadsheet.Model.PasteOptions(Telerik.Windows.Documents.Spreadsheet.Model.PasteType.Values, false);
                    SubAddonsSheet.Cells[currentAddRow++, outlineLevel].Paste(range, options);

                    var addCR = SubAddonsSheet.Cells[currentAddRow - 1, outlineLevel, currentAddRow - 1, outlineLevel];
                    addCR.SetIsBold(true);
                    addCR.SetFill(OrangeHeaderColor);

                    int lastIndex = -1;
                    // If a group is open at this level, its range from the start row to the row
                    // before this header is recorded, and a new group starts on the next row.
                    // Every deeper open group is closed at the same row. For example, a level 0
                    // header pasted at row 4, with the group open since row 1, records rows 1 to 3
                    // and reopens at row 5.
                    if (mergeIndexes.TryGetValue(outlineLevel, out lastIndex) && lastIndex >= 0)
                    {
                        groups[outlineLevel].Add(new Telerik.Windows.Documents.Spreadsheet.Model.CellRange(lastIndex, 0, currentAddRow - 2, maxColumn));

                        mergeIndexes[outlineLevel] = currentAddRow;
                        // The highest level is taken as mergeIndexes.Count minus 1, so the levels
                        // are expected to be numbered from 0 without gaps.
                        for (int k = mergeIndexes.Count - 1; k > outlineLevel; k--)
                        {
                            if (mergeIndexes.TryGetValue(k, out lastIndex) && lastIndex >= 0)
                            {
                                groups[k].Add(new Telerik.Windows.Documents.Spreadsheet.Model.CellRange(lastIndex, 0, currentAddRow - 2, maxColumn));
                                mergeIndexes[k] = -1;
                            }
                        }
                    }
                    else
                    {
                        // This is the first header at this level, so the group opens on the next
                        // row and the level's range list is created.
                        mergeIndexes[outlineLevel] = currentAddRow;
                        if (!groups.ContainsKey(outlineLevel))
                        {
                            groups[outlineLevel] = new List<Telerik.Windows.Documents.Spreadsheet.Model.CellRange>();
                        }
                    }
                }
                else
                {
                    // A data row is recognised by a non-empty text Id in the Id column.
                    var id = sheet.Cells[j, idIndex].GetValue().Value.RawValue as string;
                    if (string.IsNullOrWhiteSpace(id))
                    {
                        // On the second blank row, the temporary Id column is removed and every
                        // group still open is closed at the last written row. Outline levels are
                        // then applied with each level stored as key plus 1, in ascending key
                        // order.
                        if (lastRowEmpty)
                        {
                            continueLoop = true;

                            if (shouldDisableId)
                            {
                                SubAddonsSheet.Columns[idIndex].Remove();
                            }

                            for (int k = mergeIndexes.Count - 1; k >= 0; k--)
                            {
                                int lastIndex = -1;
                                if (mergeIndexes.TryGetValue(k, out lastIndex) && lastIndex >= 0)
                                {
                                    groups[k].Add(new Telerik.Windows.Documents.Spreadsheet.Model.CellRange(lastIndex, 0, currentAddRow - 1, maxColumn));
                                }
                            }

                            if (groups.Any())
                            {
                                foreach (var outlineDict in groups.OrderBy(o => o.Key))
                                {
                                    foreach (var groupCR in outlineDict.Value)
                                    {
                                        SubAddonsSheet.Rows[groupCR].SetOutlineLevel(outlineDict.Key + 1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            lastRowEmpty = true;
                        }
                    }
                    else
                    {
                        // Copies the row values from the indent column to maxColumn into the next
                        // row of the new sheet.
                        Telerik.Windows.Documents.Spreadsheet.Model.CellRange cr = new Telerik.Windows.Documents.Spreadsheet.Model.CellRange(j, outlineLevel, j, maxColumn);
                        Telerik.Windows.Documents.Spreadsheet.Model.WorksheetFragment range = sheet.Cells[cr].Copy();
                        Telerik.Windows.Documents.Spreadsheet.Model.PasteOptions options = new Telerik.Windows.Documents.Spreadsheet.Model.PasteOptions(Telerik.Windows.Documents.Spreadsheet.Model.PasteType.Values, false);
                        SubAddonsSheet.Cells[currentAddRow++, outlineLevel].Paste(range, options);
                        MobilesPresentation.Mobile currentMobile;
                        // For a mobile with add-ons, a styled header row for add-on name, start
                        // date and discount is written starting at column dataEnd. One row follows
                        // for each add-on whose SubscriptionAddon is set. A discount of 12.5 is
                        // written as "12.50%", and a missing discount as "0.00%".
                        if (addons.TryGetValue(id, out currentMobile))
                        {
                            var beforeAddAddonRowCount = currentAddRow;
                            SubAddonsSheet.Cells[currentAddRow, dataEnd].SetValue("Tillægspakke");
                            SubAddonsSheet.Cells[currentAddRow, dataEnd + 1].SetValue("Start dato");
                            SubAddonsSheet.Cells[currentAddRow, dataEnd + 2].SetValue("Rabat");

                            var addonHeaderCR = SubAddonsSheet.Cells[currentAddRow, dataEnd, currentAddRow, dataEnd + 2];
                            addonHeaderCR.SetIsBold(true);
                            addonHeaderCR.SetFill(OrangeHeaderColor);

                            currentAddRow++;
                            foreach (var addon in currentMobile.SubscriptionAddons)
                            {
                                var subscriptionAddon = addon.SubscriptionAddon;
                                if (subscriptionAddon != null)
                                {
                                    SubAddonsSheet.Cells[currentAddRow, dataEnd].SetValue(subscriptionAddon.Name);
                                    SubAddonsSheet.Cells[currentAddRow, dataEnd + 1].SetValue(addon.StartDate.HasValue ? addon.StartDate.Value.ToShortDateString() : "");
                                    SubAddonsSheet.Cells[currentAddRow, dataEnd + 2].SetValue(addon.DiscountRate.HasValue ? string.Format("{0:0.00}", addon.DiscountRate.Value) + "%" : "0.00%");
                                    currentAddRow++;
                                }
                            }

                            // Add-on blocks are stored under key dataEnd. This gives them outline
                            // level dataEnd plus 1 when the levels are applied.
                            if (!groups.ContainsKey(dataEnd))
                            {
                                groups[dataEnd] = new List<Telerik.Windows.Documents.Spreadsheet.Model.CellRange>();
                            }

                            groups[dataEnd].Add(new Telerik.Windows.Documents.Spreadsheet.Model.CellRange(beforeAddAddonRowCount, 0, currentAddRow - 1, maxColumn));
                        }
                        // A data row resets the blank row count, so a single blank row between
                        // data rows does not end the copy.
                        lastRowEmpty = false;
                    }
                }
            }

            // Styles the column header row of the new sheet across columns 0 to maxColumn.
            var firstSheetFirstRow = SubAddonsSheet.Cells[0, 0, 0, maxColumn];
            firstSheetFirstRow.SetIsBold(true);
            firstSheetFirstRow.SetFill(OrangeHeaderColor);

            // The loop stops before maxColumn, so columns 0 to maxColumn minus 1 are auto-fitted.
            for (int i = 0; i < maxColumn; i++)
            {
                SubAddonsSheet.Columns[i].AutoFitWidth();
            }

            // Only the rebuilt "Data" sheet remains in the exported workbook.
            workbook.Worksheets.Remove(sheet);

            Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider provider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            provider.Export(workbook, stream);
        }

        /// <summary>
        /// Writes each group header cell as the text of its group key, or as an empty string when
        /// the key is null.
        /// </summary>
        private void XlsxElementExportingToDocument(object sender, GridViewElementExportingToDocumentEventArgs e)
        {
            if (e.Element == ExportElement.GroupHeaderCell)
            {
                var group = e.DataContext as QueryableCollectionViewGroup;
                e.Value = group.Key != null ? group.Key.ToString() : "";
            }
        }

        /// <summary>
        /// Cancels each exported element whose column is the status image column, so the CSV has no
        /// image column.
        /// </summary>
        private void CsvElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            GridViewBoundColumnBase colomn = e.Context as GridViewBoundColumnBase;
            if (colomn != null && colomn.UniqueName == "ObjectStateImage")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sets the flag that makes OnDeletingChangeObjectState ignore the deletion. It then
        /// cancels the grid's removal and awaits the view model's deletion of the selected add-ons
        /// before clearing the flag.
        /// </summary>
        private async void subscriptionAddonsGrid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            deletingAddon = true;
            if (viewModel == null)
                return;

            e.Cancel = true;
            var addons = e.Items.Cast<MobilesPresentation.SubscriptionAddonMobile>().ToList();
            await viewModel.DeleteSelectedAddons(addons);

            deletingAddon = false;
        }

        /// <summary>
        /// Marks Checked as handled for every checkbox except chkHeader, so only the header
        /// checkbox's event travels further up.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if ((e.OriginalSource as CheckBox).Name != "chkHeader")
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same as CheckBox_Checked, for the Unchecked event.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if ((e.OriginalSource as CheckBox).Name != "chkHeader")
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Column filters start with Contains as their first operator.
        /// </summary>
        private void mobilesGrid_FilterOperatorsLoading(object sender, FilterOperatorsLoadingEventArgs e)
        {
            e.DefaultOperator1 = FilterOperator.Contains;
        }

        /// <summary>
        /// Adds nothing to the base translation.
        /// </summary>
        public override void TranslateNow()
        {
            base.TranslateNow();
        }
    }
}
