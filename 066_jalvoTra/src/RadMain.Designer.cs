namespace jalvoTra
{
    partial class RadMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the main window: the ribbon with its home and setup tabs, the program menu, the
        /// dock with the filter, detail and attachment windows, and the status strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.toolWindow1 = new Telerik.WinControls.UI.Docking.ToolWindow();
            this.toolTabStrip2 = new Telerik.WinControls.UI.Docking.ToolTabStrip();
            this.RadRibbonBar1 = new Telerik.WinControls.UI.RadRibbonBar();
            this.RibbonHomeTab = new Telerik.WinControls.UI.RibbonTab();
            this.ribbonBarGroupSetup = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.RadRibbonBarButtonGroup4 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radLanguage = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.ribbonBarGroupSearch = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.RadRibbonBarButtonGroup6 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radButonSearchInCompanies = new Telerik.WinControls.UI.RadButtonElement();
            this.radSearchInCompanies = new Telerik.WinControls.UI.RadTextBoxElement();
            this.tBtnShowExport = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.RadRibbonBarButtonGroup5 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radSortingAZ = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.RibbonBarGroupSeparator1 = new Telerik.WinControls.UI.RibbonBarGroupSeparator();
            this.radSortingZA = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.radSearchButton = new Telerik.WinControls.UI.RadButtonElement();
            this.radSearchBox = new Telerik.WinControls.UI.RadTextBoxElement();
            this.RibbonTab2 = new Telerik.WinControls.UI.RibbonTab();
            this.RadRibbonBarGroup2 = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.RadRibbonBarButtonGroup2 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radThemeButton = new Telerik.WinControls.UI.RadSplitButtonElement();
            this.radBtnNew = new Telerik.WinControls.UI.RadButtonElement();
            this.radBtnSave = new Telerik.WinControls.UI.RadButtonElement();
            this.radBtnPrint = new Telerik.WinControls.UI.RadButtonElement();
            this.radBtnRefresh = new Telerik.WinControls.UI.RadButtonElement();
            this.RadMenu1 = new Telerik.WinControls.UI.RadMenu();
            this.radCompanyButton = new elbeLix.RibbonCompanyComboBox();
            this.radServerLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.radUpdateLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.radAnonymousInboundCallslabel = new Telerik.WinControls.UI.RadLabelElement();
            this.radRibbonBarGroup10 = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radToogleFilterRow = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleRowCount = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radRibbonBarGroup12 = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radGroupCollapse = new Telerik.WinControls.UI.RadButtonElement();
            this.radGroupExpandAll = new Telerik.WinControls.UI.RadButtonElement();
            this.radRibbonBarGroup11 = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radToggleButtonElement1 = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleButtonElement2 = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToogleGroupPanel = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.toolTabStrip3 = new Telerik.WinControls.UI.Docking.ToolTabStrip();
            this.toolAttachmentWindow = new Telerik.WinControls.UI.Docking.ToolWindow();
            this.radDesktopAlert1 = new Telerik.WinControls.UI.RadDesktopAlert(this.components);
            this.toolTabStrip4 = new Telerik.WinControls.UI.Docking.ToolTabStrip();
            this.rrbarExport = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.toolWindow2 = new Telerik.WinControls.UI.Docking.ToolWindow();
            this.radDock1 = new Telerik.WinControls.UI.Docking.RadDock();
            this.radMemoryLabel = new Telerik.WinControls.UI.RadLabelElement();
            this.radSaveSetup = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.radMenuSaveSetup = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSaveLayout = new Telerik.WinControls.UI.RadMenuItem();
            this.RadDeskTopShowCall = new Telerik.WinControls.UI.RadDesktopAlert(this.components);
            this.radButtonElement2 = new Telerik.WinControls.UI.RadButtonElement();
            this.radButtonElement3 = new Telerik.WinControls.UI.RadButtonElement();
            this.radOpenSetup = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.radMenuOpenLayoutSeup = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuOpenSetup = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSaveAsLayout = new Telerik.WinControls.UI.RadMenuItem();
            this.radCallDetailsBarGroup = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radPivotTableBarGroup = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radToggleButtonShowPivotFieldList = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radDropDownButtonElement1 = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.radMenuItemSaveDefaultPivot = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuItemLoadDefaultPivot = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuItemSavePivotLayout = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuItemLoadPivotLayout = new Telerik.WinControls.UI.RadMenuItem();
            this.radRibbonBarCustomSearch = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radRibbonBarButtonGroup1 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radCustomSearchButton = new Telerik.WinControls.UI.RadButtonElement();
            this.radCustomSearchBox = new Telerik.WinControls.UI.RadTextBoxElement();
            this.radRibbonBarButtonGroup3 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radRibbonBarButtonGroup7 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radToggleButtonExportVisual = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleButtonTabular_Compact = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleButtonFirst_Last = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleButtonShowGraph = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.dockWindowPlaceholder1 = new Telerik.WinControls.UI.Docking.DockWindowPlaceholder();
            this.dockWindowPlaceholder2 = new Telerik.WinControls.UI.Docking.DockWindowPlaceholder();
            this.dockWindowPlaceholder3 = new Telerik.WinControls.UI.Docking.DockWindowPlaceholder();
            this.rBtnPhone = new Telerik.WinControls.UI.RadButtonElement();
            this.rBtnShowCompany = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.rBtnCreateTask = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.rBtnAddToCompany = new Telerik.WinControls.UI.RadButtonElement();
            this.radRibbonBarGroup1 = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.toggleBtnShowCallInfo = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radRibbonBarButtonGroup8 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radBtnExportToExcel = new Telerik.WinControls.UI.RadButtonElement();
            this.radBtnExportToCsv = new Telerik.WinControls.UI.RadButtonElement();
            this.radThemeManager1 = new Telerik.WinControls.RadThemeManager();
            this.toggleBtnShowExport = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.toggleBtnAutoChangeCompany = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.rbgSearchMenu = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.btnSearchMenuSearch = new Telerik.WinControls.UI.RadButtonElement();
            this.txtSearchMenuSearch = new Telerik.WinControls.UI.RadTextBoxElement();
            this.radBtnExportToExcelNoGrouping = new Telerik.WinControls.UI.RadButtonElement();
            this.doNOTdelete = new System.Windows.Forms.Integration.ElementHost();
            this.toggleBtnIntelligentSearch = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radRibbonBarButtonGroup12 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radRibbonBarButtonGroup11 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.toggleBtnReloadActiveWindows = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.toggleBtnShowMakeCall = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleButtonElement3 = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleButtonElement4 = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.toggleBtnShowCallCompany = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radRibbonBarGroupMakeCall = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radButtonCallCustomer = new Telerik.WinControls.UI.RadButtonElement();
            this.btnElementServerStatus = new Telerik.WinControls.UI.RadButtonElement();
            this.lblElementServerName = new Telerik.WinControls.UI.RadLabelElement();
            this.toggleBtnOnlyActiveCompanies = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radButtonPopupComment = new Telerik.WinControls.UI.RadButtonElement();
            this.radLabelOpstart = new Telerik.WinControls.UI.RadLabelElement();
            this.radRibbonBarGroup4 = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radRibbonBarButtonGroup10 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radBtnCloseDetails = new Telerik.WinControls.UI.RadButtonElement();
            this.radToggleShowDetails = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleButtonShowAll = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radRibbonBarButtonGroup13 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radToggleDetailRight = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleDetailLeft = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleDetailTop = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radToggleDetailBottom = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.mnItemShowRelease = new Telerik.WinControls.UI.RadMenuItem();
            this.mnItemUpdate = new Telerik.WinControls.UI.RadMenuItem();
            this.mnItemUpdateCheck = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem1 = new Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.mnItemLogout = new Telerik.WinControls.UI.RadMenuItem();
            this.mnItemExit = new Telerik.WinControls.UI.RadMenuItem();
            this.radWCCheckbox = new Telerik.WinControls.UI.RadCheckBoxElement();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.detailsElementHostWpf = new System.Windows.Forms.Integration.ElementHost();
            this.object_4f13e72e_5f12_4979_81f0_c6cb73917956 = new Telerik.WinControls.RootRadElement();
            this.SuspendLayout();
            // 
            // names of the elements the code finds by name
            // 
            this.radToggleDetailRight.Name = "radToggleDetailRight";
            this.radToggleDetailLeft.Name = "radToggleDetailLeft";
            this.radToggleDetailTop.Name = "radToggleDetailTop";
            this.radToggleDetailBottom.Name = "radToggleDetailBottom";
            this.toolWindow1.Name = "toolWindow1";
            this.toolWindow2.Name = "toolWindow2";
            this.toolAttachmentWindow.Name = "toolAttachmentWindow";
            // 
            // Home tab: edit, search, view, details, export, pivot, call and setup groups
            // 
            this.RadRibbonBar1.Name = "RadRibbonBar1";
            this.RadRibbonBar1.Text = "jalvoTra";
            this.RibbonHomeTab.Text = "Home";
            this.RibbonHomeTab.Name = "RibbonHomeTab";
            this.RibbonTab2.Text = "Setup";
            this.RibbonTab2.Name = "RibbonTab2";

            this.radBtnNew.Text = "New";
            this.radBtnNew.Click += new System.EventHandler(this.RadBtnNew_Click);
            this.radBtnSave.Text = "Save";
            this.radBtnSave.Click += new System.EventHandler(this.RadBtnSave_Click);
            this.radBtnPrint.Text = "Print";
            this.radBtnPrint.Click += new System.EventHandler(this.RadBtnPrint_Click);
            this.radBtnRefresh.Text = "Refresh";
            this.radBtnRefresh.Click += new System.EventHandler(this.RadBtnRefresh_Click);
            this.radRibbonBarGroup10.Text = "Edit";
            this.radRibbonBarGroup10.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radBtnNew, this.radBtnSave, this.radBtnPrint, this.radBtnRefresh });

            this.radSearchInCompanies.NullText = "Search in companies";
            this.radSearchInCompanies.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RadSearchInCompanies_KeyDown);
            this.radButonSearchInCompanies.Text = "Search";
            this.radButonSearchInCompanies.Click += new System.EventHandler(this.RadButonSearchInCompanies_Click);
            this.RadRibbonBarButtonGroup6.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radCompanyButton, this.radSearchInCompanies, this.radButonSearchInCompanies });
            this.radSearchBox.NullText = "Search";
            this.radSearchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RadSearchBox_KeyDown);
            this.radSearchBox.TextChanged += new System.EventHandler(this.RadSearchBox_TextChanged);
            this.radSearchButton.Text = "Search";
            this.radSearchButton.Click += new System.EventHandler(this.RadSearchButton_Click);
            this.radSortingAZ.Text = "A-Z";
            this.radSortingZA.Text = "Z-A";
            this.RadRibbonBarButtonGroup5.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radSearchBox, this.radSearchButton, this.radSortingAZ, this.RibbonBarGroupSeparator1, this.radSortingZA });
            this.toggleBtnIntelligentSearch.Text = "Intelligent search";
            this.toggleBtnIntelligentSearch.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ToggleBtnIntelligentSearch_ToggleStateChanged);
            this.toggleBtnAutoChangeCompany.Text = "Auto change company";
            this.toggleBtnAutoChangeCompany.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ToggleBtnAutoChange_ToggleStateChanged);
            this.toggleBtnOnlyActiveCompanies.Text = "Only active companies";
            this.toggleBtnOnlyActiveCompanies.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ToggleBtnOnlyActiveCompanies_ToggleStateChanged);
            this.radRibbonBarButtonGroup12.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.radRibbonBarButtonGroup12.Items.AddRange(new Telerik.WinControls.RadItem[] { this.toggleBtnIntelligentSearch, this.toggleBtnAutoChangeCompany, this.toggleBtnOnlyActiveCompanies });
            this.ribbonBarGroupSearch.Text = "Search";
            this.ribbonBarGroupSearch.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.ribbonBarGroupSearch.Items.AddRange(new Telerik.WinControls.RadItem[] { this.RadRibbonBarButtonGroup6, this.RadRibbonBarButtonGroup5, this.radRibbonBarButtonGroup12 });

            this.txtSearchMenuSearch.NullText = "Search menu";
            this.txtSearchMenuSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtSearchMenuSearch_KeyDown);
            this.btnSearchMenuSearch.Text = "Open";
            this.btnSearchMenuSearch.Click += new System.EventHandler(this.BtnSearchMenuSearch_Click);
            this.rbgSearchMenu.Text = "Menu";
            this.rbgSearchMenu.Items.AddRange(new Telerik.WinControls.RadItem[] { this.txtSearchMenuSearch, this.btnSearchMenuSearch });

            this.radCustomSearchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RadCustomSearchBox_KeyDown);
            this.radCustomSearchButton.Text = "Search";
            this.radCustomSearchButton.Click += new System.EventHandler(this.RadCustomSearchButton_Click);
            this.radRibbonBarButtonGroup1.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radCustomSearchBox, this.radCustomSearchButton });
            this.radRibbonBarCustomSearch.Text = "Custom search";
            this.radRibbonBarCustomSearch.Items.Add(this.radRibbonBarButtonGroup1);
            this.radRibbonBarCustomSearch.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

            this.radToogleFilterRow.Text = "Filter row";
            this.radToggleRowCount.Text = "Row count";
            this.radToogleGroupPanel.Text = "Group panel";
            this.radRibbonBarGroup11.Text = "View";
            this.radRibbonBarGroup11.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radToogleFilterRow, this.radToggleRowCount, this.radToogleGroupPanel });
            this.radGroupCollapse.Text = "Collapse";
            this.radGroupCollapse.Click += new System.EventHandler(this.RadGroupCollapse_Click);
            this.radGroupExpandAll.Text = "Expand all";
            this.radGroupExpandAll.Click += new System.EventHandler(this.RadGroupExpandAll_Click);
            this.radRibbonBarGroup12.Text = "Groups";
            this.radRibbonBarGroup12.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radGroupCollapse, this.radGroupExpandAll });

            this.radToggleShowDetails.Text = "Details";
            this.radToggleShowDetails.Click += new System.EventHandler(this.radToggleShowDetails_Click);
            this.radToggleButtonShowAll.Text = "Show all";
            this.radToggleButtonShowAll.Click += new System.EventHandler(this.radToggleButtonShowAll_Click);
            this.radBtnCloseDetails.Text = "Close";
            this.radRibbonBarButtonGroup10.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radToggleShowDetails, this.radToggleButtonShowAll, this.radBtnCloseDetails });
            this.radToggleDetailRight.Text = "Right";
            this.radToggleDetailRight.Click += new System.EventHandler(this.radToggleDetail_Click);
            this.radToggleDetailLeft.Text = "Left";
            this.radToggleDetailLeft.Click += new System.EventHandler(this.radToggleDetail_Click);
            this.radToggleDetailTop.Text = "Top";
            this.radToggleDetailTop.Click += new System.EventHandler(this.radToggleDetail_Click);
            this.radToggleDetailBottom.Text = "Bottom";
            this.radToggleDetailBottom.Click += new System.EventHandler(this.radToggleDetail_Click);
            this.radRibbonBarButtonGroup13.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radToggleDetailRight, this.radToggleDetailLeft, this.radToggleDetailTop, this.radToggleDetailBottom });
            this.radRibbonBarGroup4.Text = "Details";
            this.radRibbonBarGroup4.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.radRibbonBarGroup4.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radRibbonBarButtonGroup10, this.radRibbonBarButtonGroup13 });

            this.radBtnExportToExcel.Text = "Excel";
            this.radBtnExportToExcel.Click += new System.EventHandler(this.RadBtnExportToExcel_Click);
            this.radBtnExportToExcelNoGrouping.Text = "Excel (no grouping)";
            this.radBtnExportToExcelNoGrouping.Click += new System.EventHandler(this.RadBtnExportToExcelNoGrouping_Click);
            this.radBtnExportToCsv.Text = "CSV";
            this.radBtnExportToCsv.Click += new System.EventHandler(this.RadBtnExportToCsv_Click);
            this.radRibbonBarButtonGroup8.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radBtnExportToExcel, this.radBtnExportToExcelNoGrouping, this.radBtnExportToCsv });
            this.rrbarExport.Text = "Export";
            this.rrbarExport.Items.Add(this.radRibbonBarButtonGroup8);
            this.rrbarExport.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.toggleBtnShowExport.Text = "Export";
            this.toggleBtnShowExport.CheckStateChanged += new System.EventHandler(this.ToggleBtnShowExport_CheckStateChanged);
            this.RadRibbonBarButtonGroup4.Items.Add(this.toggleBtnShowExport);
            this.tBtnShowExport.Text = "Export";
            this.tBtnShowExport.Items.Add(this.RadRibbonBarButtonGroup4);

            this.radToggleButtonShowPivotFieldList.Text = "Field list";
            this.radToggleButtonShowPivotFieldList.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButtonShowPivotFieldList_ToggleStateChanged_1);
            this.radMenuItemSaveDefaultPivot.Text = "Save default";
            this.radMenuItemSaveDefaultPivot.Click += new System.EventHandler(this.RadMenuItemSaveDefaultPivot_Click);
            this.radMenuItemLoadDefaultPivot.Text = "Load default";
            this.radMenuItemLoadDefaultPivot.Click += new System.EventHandler(this.RadMenuItemLoadDefaultPivot_Click);
            this.radMenuItemSavePivotLayout.Text = "Save layout";
            this.radMenuItemSavePivotLayout.Click += new System.EventHandler(this.radMenuItemSavePivotLayout_Click);
            this.radMenuItemLoadPivotLayout.Text = "Load layout";
            this.radMenuItemLoadPivotLayout.Click += new System.EventHandler(this.RadMenuItemLoadPivotLayout_Click);
            this.radDropDownButtonElement1.Text = "Layout";
            this.radDropDownButtonElement1.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radMenuItemSaveDefaultPivot, this.radMenuItemLoadDefaultPivot, this.radMenuItemSavePivotLayout, this.radMenuItemLoadPivotLayout });
            this.radToggleButtonExportVisual.Text = "Export visual";
            this.radToggleButtonExportVisual.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButtonExportVisual_ToggleStateChanged);
            this.radToggleButtonTabular_Compact.Text = "Tabular";
            this.radToggleButtonTabular_Compact.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButtonTabular_Compact_ToggleStateChanged);
            this.radToggleButtonFirst_Last.Text = "Totals first";
            this.radToggleButtonFirst_Last.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButtonFirst_Last_ToggleStateChanged);
            this.radToggleButtonShowGraph.Text = "Graph";
            this.radToggleButtonShowGraph.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButtonShowGraph_ToggleStateChanged);
            this.radRibbonBarButtonGroup3.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radToggleButtonShowPivotFieldList, this.radDropDownButtonElement1, this.radToggleButtonShowGraph });
            this.radRibbonBarButtonGroup7.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radToggleButtonExportVisual, this.radToggleButtonTabular_Compact, this.radToggleButtonFirst_Last });
            this.radPivotTableBarGroup.Text = "Pivot";
            this.radPivotTableBarGroup.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.radPivotTableBarGroup.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radRibbonBarButtonGroup3, this.radRibbonBarButtonGroup7 });
            this.radPivotTableBarGroup.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

            this.rBtnPhone.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.rBtnShowCompany.Text = "Show company";
            this.rBtnShowCompany.Tag = "Show company";
            this.rBtnCreateTask.Text = "Create task";
            this.rBtnCreateTask.Tag = "Create task";
            this.rBtnAddToCompany.Text = "Add to company";
            this.rBtnAddToCompany.Tag = "Add to company";
            this.rBtnAddToCompany.Click += new System.EventHandler(this.RBtnAddToCompany_Click);
            this.radCallDetailsBarGroup.Text = "Call";
            this.radCallDetailsBarGroup.Items.AddRange(new Telerik.WinControls.RadItem[] { this.rBtnPhone, this.rBtnShowCompany, this.rBtnCreateTask, this.rBtnAddToCompany });
            this.radCallDetailsBarGroup.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.radButtonCallCustomer.Text = "Call customer";
            this.radButtonCallCustomer.Click += new System.EventHandler(this.RadButtonCallCustomer_Click);
            this.radButtonPopupComment.Text = "Popup comment";
            this.radButtonPopupComment.Click += new System.EventHandler(this.RadButtonPopupComment_Click);
            this.radRibbonBarGroupMakeCall.Text = "Make call";
            this.radRibbonBarGroupMakeCall.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radButtonCallCustomer, this.radButtonPopupComment });
            this.radRibbonBarGroupMakeCall.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.toggleBtnShowCallInfo.Text = "Call info";
            this.toggleBtnShowCallInfo.Click += new System.EventHandler(this.TBtnCallInfo_Click);
            this.toggleBtnShowCallInfo.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ToggleBtnShowCallInfo_ToggleStateChanged);
            this.toggleBtnShowMakeCall.Text = "Make call";
            this.toggleBtnShowMakeCall.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButtonShowMakeCall_ToggleStateChanged);
            this.toggleBtnShowCallCompany.Text = "Call company";
            this.toggleBtnShowCallCompany.Click += new System.EventHandler(this.RadToggleButtonShowCallCompany_Click);
            this.toggleBtnShowCallCompany.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadToggleButtonShowCallCompany_ToggleStateChanged);
            this.toggleBtnReloadActiveWindows.Text = "Reload active windows only";
            this.toggleBtnReloadActiveWindows.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ToggleBtnReloadActiveWindows_ToggleStateChanged);
            this.radRibbonBarButtonGroup11.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.radRibbonBarButtonGroup11.Items.AddRange(new Telerik.WinControls.RadItem[] { this.toggleBtnShowCallInfo, this.toggleBtnShowMakeCall, this.toggleBtnShowCallCompany, this.toggleBtnReloadActiveWindows });
            this.radRibbonBarGroup1.Text = "Show";
            this.radRibbonBarGroup1.Items.Add(this.radRibbonBarButtonGroup11);

            this.radMenuSaveSetup.Text = "Save setup";
            this.radMenuSaveSetup.Click += new System.EventHandler(this.RadMenuSaveSetup_Click);
            this.radMenuSaveLayout.Text = "Save layout";
            this.radMenuSaveLayout.Click += new System.EventHandler(this.RadMenuSaveLayout_Click);
            this.radMenuSaveAsLayout.Text = "Save layout as";
            this.radMenuSaveAsLayout.Click += new System.EventHandler(this.RadMenuSaveAsLayout_Click);
            this.radSaveSetup.Text = "Save";
            this.radSaveSetup.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radMenuSaveSetup, this.radMenuSaveLayout, this.radMenuSaveAsLayout });
            this.radMenuOpenSetup.Text = "Open setup";
            this.radMenuOpenSetup.Click += new System.EventHandler(this.RadMenuOpenSetup_Click);
            this.radMenuOpenLayoutSeup.Text = "Open layout";
            this.radMenuOpenLayoutSeup.Click += new System.EventHandler(this.RadMenuOpenLayoutSeup_Click);
            this.radOpenSetup.Text = "Open";
            this.radOpenSetup.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radMenuOpenSetup, this.radMenuOpenLayoutSeup });
            this.radLanguage.Text = "Language";
            this.radThemeButton.Text = "Theme";
            this.RadRibbonBarButtonGroup2.Items.Add(this.radThemeButton);
            this.RadRibbonBarGroup2.Text = "Theme";
            this.RadRibbonBarGroup2.Items.Add(this.RadRibbonBarButtonGroup2);
            this.ribbonBarGroupSetup.Text = "Setup";
            this.ribbonBarGroupSetup.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radSaveSetup, this.radOpenSetup, this.radLanguage });

            this.RibbonHomeTab.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radRibbonBarGroup10, this.ribbonBarGroupSearch, this.rbgSearchMenu, this.radRibbonBarCustomSearch, this.radRibbonBarGroup11, this.radRibbonBarGroup12, this.radRibbonBarGroup4, this.tBtnShowExport, this.rrbarExport, this.radPivotTableBarGroup, this.radCallDetailsBarGroup, this.radRibbonBarGroupMakeCall, this.radRibbonBarGroup1, this.ribbonBarGroupSetup });
            this.RibbonTab2.Items.Add(this.RadRibbonBarGroup2);
            this.RadRibbonBar1.CommandTabs.AddRange(new Telerik.WinControls.RadItem[] { this.RibbonHomeTab, this.RibbonTab2 });
            this.RadRibbonBar1.ExpandedStateChanged += new System.EventHandler(this.RadRibbonBar1_ExpandedStateChanged);
            this.RadRibbonBar1.CommandTabSelecting += new Telerik.WinControls.UI.CommandTabSelectingEventHandler(this.RadRibbonBar1_CommandTabSelecting);

            // the application menu
            this.mnItemShowRelease.Text = "Release notes";
            this.mnItemShowRelease.Click += new System.EventHandler(this.mnItemShowRelease_Click);
            this.mnItemUpdate.Text = "Update";
            this.mnItemUpdate.Click += new System.EventHandler(this.radUpdateLabel_Click);
            this.mnItemUpdate.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.mnItemUpdateCheck.Text = "Check for update";
            this.mnItemUpdateCheck.Click += new System.EventHandler(this.mnItemUpdateCheck_Click);
            this.mnItemUpdateCheck.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.mnItemLogout.Text = "Logout";
            this.mnItemLogout.Click += new System.EventHandler(this.mnItemLogout_Click);
            this.mnItemExit.Text = "Exit";
            this.mnItemExit.Click += new System.EventHandler(this.mnItemExit_Click);
            this.RadRibbonBar1.StartMenu.Items.AddRange(new Telerik.WinControls.RadItem[] { this.mnItemShowRelease, this.mnItemUpdate, this.mnItemUpdateCheck, this.radMenuSeparatorItem1, this.mnItemLogout, this.mnItemExit });

            // 
            // status strip
            // 
            this.radServerLabel.Click += new System.EventHandler(this.RadServerLabel_Click);
            this.radUpdateLabel.Text = "Update available";
            this.radUpdateLabel.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            this.radUpdateLabel.Click += new System.EventHandler(this.radUpdateLabel_Click);
            this.btnElementServerStatus.Text = "Server";
            this.btnElementServerStatus.Click += new System.EventHandler(this.BtnElementServerStatus_Click);
            this.radWCCheckbox.Text = "WC";
            this.radStatusStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] { this.radServerLabel, this.lblElementServerName, this.btnElementServerStatus, this.radLabelOpstart, this.radAnonymousInboundCallslabel, this.radUpdateLabel, this.radMemoryLabel, this.radWCCheckbox });
            this.radStatusStrip1.SetSpring(this.radAnonymousInboundCallslabel, true);

            // 
            // the program menu
            // 
            this.RadMenu1.Name = "RadMenu1";
            this.RadMenu1.Dock = System.Windows.Forms.DockStyle.Top;

            // 
            // dock: the documents in the middle, filters left, details right, attachments
            // 
            this.radDock1.Name = "radDock1";
            this.radDock1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentContainer1 = this.radDock1.MainDocumentContainer;
            this.toolWindow1.Text = "Filter";
            this.toolWindow1.SizeChanged += new System.EventHandler(this.ToolWindow1_SizeChanged);
            this.toolWindow2.Text = "Details";
            this.toolWindow2.SizeChanged += new System.EventHandler(this.ToolWindow2_SizeChanged);
            this.toolAttachmentWindow.Text = "Attachments";
            this.radDock1.DockWindow(this.toolWindow1, Telerik.WinControls.UI.Docking.DockPosition.Left);
            this.radDock1.DockWindow(this.toolWindow2, Telerik.WinControls.UI.Docking.DockPosition.Right);
            this.radDock1.DockWindow(this.toolAttachmentWindow, Telerik.WinControls.UI.Docking.DockPosition.Right);
            this.radDock1.ActiveWindowChanged += new Telerik.WinControls.UI.Docking.DockWindowEventHandler(this.RadDock1_ActiveWindowChanged);
            this.radDock1.DockStateChanged += new Telerik.WinControls.UI.Docking.DockWindowEventHandler(this.RadDock1_DockStateChanged);
            this.radDock1.DockWindowClosing += new Telerik.WinControls.UI.Docking.DockWindowCancelEventHandler(this.RadDock1_DockWindowClosing);
            this.detailsElementHostWpf.Visible = false;
            this.doNOTdelete.Visible = false;
            this.checkBox1.Visible = false;

            // 
            // RadMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.radDock1);
            this.Controls.Add(this.RadMenu1);
            this.Controls.Add(this.RadRibbonBar1);
            this.Controls.Add(this.radStatusStrip1);
            this.Controls.Add(this.doNOTdelete);
            this.Controls.Add(this.detailsElementHostWpf);
            this.Controls.Add(this.checkBox1);
            this.KeyPreview = true;
            this.Name = "RadMain";
            this.Text = "jalvoTra";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.RadMain_Load);
            this.Activated += new System.EventHandler(this.RadMain_Activated);
            this.Deactivate += new System.EventHandler(this.RadMain_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RadMain_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RadMain_KeyDown);
            this.LocationChanged += new System.EventHandler(this.RadMain_LocationChanged);
            this.ResizeEnd += new System.EventHandler(this.RadMain_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.RadMain_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
