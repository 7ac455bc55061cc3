/*
 * Builds and switches the main window's workspace for menu programs, and sets up the menu and
 * company pickers. OpenProgramInternal reuses a matching Rad3Program from hOpenPrograms through
 * GetRad3Program, or builds one with CreateRad3Program, which creates the hosted form, its filter
 * and detail views and registers it. It then rebuilds the ribbon, docks new forms into radDock1,
 * fills the two tool windows and sets Currentprogram. BuildMenu and HideEmptyMenus share the
 * menudic map, so menus must be built before empty ones are hidden. The notification helpers
 * marshal alert and message-box work onto the UI thread with BeginInvoke.
 */
#region USING

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using elbeLix;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using WebOrderModel;

#endregion USING

namespace jalvoTra
{
    public partial class RadMain : RadRibbonForm
    {
        #region PRIVATE METHODS

        /// <summary>
        /// Activates a program in the main window; with a null frm it targets the program's main
        /// instance. Drawing and layout are suspended for the whole switch and resumed in finally
        /// blocks, including on the early return.
        /// </summary>
        private async void OpenProgramInternal(MyjalvoTraSystem program, mdiChild frm, DockWindow target = null, AttachedFileId attachfileid = null, Rad3Parameter parameter = null)
        {
            // Re-selecting the program and form that are already current does nothing, not even
            // the timing log.
            if (Currentprogram != null && program != null && Currentprogram.program == program && Currentprogram.MdiChild == frm) return;
            var sw = new Stopwatch();

            try
            {
                sw.Start();
                if (program != null)
                {
                    this.TopMost = false;
                    this.SuspendDrawing();
                    this.SuspendLayout();
                    Rad3Program radprogram;
                    try
                    {
                        if (Currentprogram != null)
                        {
                            if (Currentprogram.program == program && Currentprogram.MdiChild == frm)
                            {
                                return;
                            }
                            // The previous program's tool-window contents and ribbon groups are
                            // removed before the new one is loaded, so controls from two programs
                            // never share the ribbon or panes.
                            this.toolWindow2.Controls.Clear();
                            this.toolWindow1.Controls.Clear();
                            RemoveRibbonGroups(Currentprogram);
                        }

                        this.StartTime = Environment.TickCount;

                        // An open instance keeps its own search text; a newly created one starts
                        // with an empty search box.
                        radprogram = GetRad3Program(program, frm);
                        if (radprogram != null)
                        {
                            this.radSearchBox.Text = radprogram.Search;
                        }
                        else
                        {
                            this.radSearchBox.Text = string.Empty;
                            radprogram = await CreateRad3Program(program, frm);
                        }
                        if (attachfileid != null)
                        {
                            radprogram.AttachFileId = attachfileid;
                        }
                        // Currentprogram must be set before HandleEnableExportButtons, which reads
                        // the export flags from currentprogram's form.
                        Currentprogram = radprogram;
                        // Custom search
                        this.radRibbonBarCustomSearch.Visibility = radprogram.MainProgram && radprogram.HasCustomSearch ? ElementVisibility.Visible : ElementVisibility.Collapsed;

                        // Pivot
                        this.radPivotTableBarGroup.Visibility = radprogram.program.PivotTable ? ElementVisibility.Visible : ElementVisibility.Collapsed;

                        radprogram.EnableEdit += 1;

                        this.HandleEnableExportButtons(radprogram);

                        try
                        {
                            // The ribbon bar stays hidden while tabs are moved, and the finally
                            // block shows it and the home tab again even if LoadRibbonTabs throws.
                            this.RadRibbonBar1.Visible = false;
                            List<RadRibbonBarGroup> groups = new List<RadRibbonBarGroup>();
                            await radprogram.LoadRibbonTabs();

                            foreach (var tab in radprogram.RibbonTabs)
                            {
                                // Groups from the program's default home tab are merged into the
                                // shared RibbonHomeTab; each other tab is inserted as its own
                                // command tab.
                                if (tab.IsDefaultHomeTab)
                                {
                                    foreach (var group in tab.RibbonGroups)
                                    {
                                        foreach (var item in group.Items)
                                        {
                                            if (!(item is RadRibbonBarButtonGroup ribbonGroup)) { continue; }
                                            foreach (var btn in ribbonGroup.Items)
                                            {
                                                // For program ID 1059, the IncludeAllWLOperators
                                                // button is hidden unless the logged-in system's
                                                // WLOperatorId is 1.
                                                if (btn.AccessibleName == "IncludeAllWLOperators" && program.ID == 1059 && Helper.loginResult.System.WLOperatorId != 1)
                                                {
                                                    btn.Visibility = ElementVisibility.Hidden;
                                                }
                                            }
                                        }

                                        // Min and max size are zeroed so that the merged groups
                                        // size themselves to their content inside the home tab.
                                        group.MaxSize = new Size(0, 0);
                                        group.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
                                        group.MinSize = new Size(0, 0);
                                        groups.Add(group);
                                    }
                                }
                                else
                                {
                                    // Inserting at Count - 1 places each program tab before the
                                    // last existing command tab, which keeps that tab at the end.
                                    RadRibbonBar1.CommandTabs.Insert(RadRibbonBar1.CommandTabs.Count - 1, tab.RibbonTab);
                                }
                            }
                            RibbonHomeTab.Visibility = ElementVisibility.Collapsed;
                            if (groups.Count > 0)
                            {
                                RibbonHomeTab.Items.AddRange(groups.ToArray());
                            }
                        }
                        finally
                        {
                            this.RadRibbonBar1.Visible = true;
                            RibbonHomeTab.Visibility = ElementVisibility.Visible;
                        }

                        RibbonHomeTab.IsSelected = true;
                        DocumentWindow dockWindow = null;
                        radprogram.EnableEdit -= 1;
                        Currentprogram.Parameter = parameter;

                        // Only a program shown for the first time is docked; bNewProgram is
                        // cleared further down, after the tool windows are filled.
                        if (Currentprogram.bNewProgram)
                        {

                            // The size of the form before docking is saved here, because docking
                            // fills the form to the window size; it later becomes the floating
                            // size.
                            var defaultsize = new Size(Currentprogram.MdiChild.Width, Currentprogram.MdiChild.Height);
                            if (radprogram.MakeMdiChild)
                            {
                                Currentprogram.MdiChild.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                                Currentprogram.MdiChild.TopLevel = false;
                                Currentprogram.MdiChild.Dock = DockStyle.Fill;

                                // CloseAndDispose means closing the document tab also disposes the
                                // embedded form.
                                dockWindow = new DocumentWindow()
                                {
                                    CloseAction = DockWindowCloseAction.CloseAndDispose,
                                    Text = Currentprogram.MdiChild.Text
                                };

                                dockWindow.Controls.Add(Currentprogram.MdiChild);
                                if (target != null)
                                {
                                    // With a target window, the new document is filled into that
                                    // window's area; otherwise radDock1 places it.
                                    radDock1.AddDocument(dockWindow, target, DockPosition.Fill);
                                }
                                else
                                {
                                    radDock1.AddDocument(dockWindow);
                                }

                                Currentprogram.MdiChild.Size = new Size(dockWindow.Width, dockWindow.Height);
                                Currentprogram.MdiChild.Visible = true;
                            }

                            if (dockWindow != null)
                            {
                                // The dock window's name is the program's Identity. The image and
                                // floating size are only set when the program has an image, and
                                // the image is skipped while a wait icon is shown.
                                radprogram.Identity = dockWindow.Name;
                                if (program.Image != null)
                                {
                                    if (!radprogram.IsWaitIconVisible)
                                        dockWindow.Image = program.GetProgramImage();
                                    dockWindow.DefaultFloatingSize = defaultsize;
                                }
                            }
                        }

                        // The export button is shown only when the program has A-Z sort items,
                        // even though the items are added in the loop below.
                        if (radprogram.RadMenuItemAZs.Count > 0)
                        {
                            // Show Export
                            this.tBtnShowExport.Visibility = ElementVisibility.Visible;
                        }
                        else
                        {
                            // hide Export
                            this.tBtnShowExport.Visibility = ElementVisibility.Collapsed;
                        }

                        foreach (var menu in radprogram.RadMenuItemAZs)
                        {
                            this.radSortingAZ.DropDownMenu.Items.Add(menu);
                        }
                        foreach (var menu in radprogram.RadMenuItemZAs)
                        {
                            this.radSortingZA.DropDownMenu.Items.Add(menu);
                        }

                        if (radprogram.RibbonTabs.Count > 0 || radprogram.RadMenuItemAZs.Count > 0)
                        {
                            // Translation runs only when something new was added to the ribbon or
                            // the sort menus.
                            TranslationsWinForm.FormTranslations.TranslateRibbon(RadRibbonBar1.CommandTabs);
                        }
                    }
                    finally
                    {
                        this.ResumeDrawing();
                    }

                    // Toolwindow1 shows the filter view. Its size handler runs only when there is
                    // at least one filter to lay out.
                    SetActiveWindow(this.currentprogram.MdiChild);
                    this.toolWindow1.Controls.Clear();
                    this.toolWindow1.PerformLayout();
                    this.toolWindow1.Controls.Add(radprogram.FilterView);
                    if (radprogram.FilterView != null && radprogram.FilterView.Filters.Count > 0)
                    {
                        ToolWindow1_SizeChanged(null, null);
                    }

                    this.radDock1.Visible = true;
                    // A form may supply its own tool-window content, which then replaces the
                    // detail view in toolWindow2.
                    Control customToolWindow = Currentprogram.MdiChild.GetCustomToolWindowContent();

                    if (customToolWindow != null)
                    {
                        Currentprogram.ToolWindowContent = customToolWindow;
                        Currentprogram.MdiChild.DetailsViewDisplayed();
                    }

                    this.toolWindow2.Controls.Clear();
                    this.toolWindow2.PerformLayout();
                    this.toolWindow2.Text = Translations.Translation.GetTranslation(radprogram.ToolWindowTitle);
                    if (radprogram.ToolWindowContent != null)
                    {
                        this.toolWindow2.Controls.Add(radprogram.ToolWindowContent);
                        this.toolWindow2.Show();
                    }
                    else
                    {
                        this.toolWindow2.Controls.Add(radprogram.DetailView);
                        // A detail view with no pages hides toolWindow2; with pages, or with a
                        // null detail view, the window is resized and shown.
                        if (radprogram.DetailView != null && radprogram.DetailView.pages.Count == 0)
                            this.toolWindow2.Hide();
                        else
                        {
                            ToolWindow2_SizeChanged(null, null);
                            this.toolWindow2.Show();
                        }
                    }

                    // A first display only clears the new flag, since the form has just loaded. A
                    // returning program is refreshed only if it reports NeedRefresh, and it is
                    // forced when ReloadActiveWindowsOnly is set.
                    if (Currentprogram.bNewProgram)
                    {
                        Currentprogram.bNewProgram = false;
                    }
                    else if (Currentprogram.MdiChild.NeedRefresh)
                    {
                        if (ReloadActiveWindowsOnly)
                        {
                            Currentprogram.MdiChild.OnRefresh(ipoRefreshReason.ForceToRefresh);
                        }
                        else
                        {
                            Currentprogram.MdiChild.OnRefresh();
                        }
                    }

                    SetActiveRowId(radprogram, false, true);
                }
            }
            catch (Exception ex)
            {
                this.TopMost = false;
                Helper.ShowException(ex);
                return;
            }
            finally
            {
                this.ResumeLayout();
                this.TopMost = false;
                sw.Stop();
#pragma warning disable CA1305
                // The timing is logged even when program is null or opening failed, so the
                // null-conditional accesses are needed.
                Logger.Log.Information("Opening {programName} with programId {programId} with {methodName} took {differenceMS} ms.", program?.MenuName, program?.ID, "OpenProgramInternal", sw.ElapsedMilliseconds);
#pragma warning restore CA1305
            }
        }
        /// <summary>
        /// Adds a translated Program Definition entry, after a separator, to the context menu of
        /// document tabs. It applies only to users with the program-definition shortcut function
        /// and not to tool-window tabs.
        /// </summary>
        private void MenuService_ContextMenuDisplaying(object sender, Telerik.WinControls.UI.Docking.ContextMenuDisplayingEventArgs e)
        {
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_EnableProgramDefinitionShortcut))
            {
                if (e.MenuType == ContextMenuType.DockWindow)
                {
                    if (e.DockWindow.DockTabStrip is DocumentTabStrip)
                    {
                        RadMenuItem itemProgramDefinition = new RadMenuItem(Translations.Translation.GetTranslation("Program Definition"));

                        // The menu item is new on each display, so the removal finds nothing and
                        // the item ends up with one Click handler.
                        itemProgramDefinition.Click -= new EventHandler(this.ItemProgramDefinition_Click);
                        itemProgramDefinition.Click += new EventHandler(this.ItemProgramDefinition_Click);
                        e.MenuItems.Add(new RadMenuSeparatorItem());
                        e.MenuItems.Add(itemProgramDefinition);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the program-definition form through OpenProgram with the current program's ID
        /// preselected. It does nothing when no program is current or no menu program uses that
        /// form name.
        /// </summary>
        private void ItemProgramDefinition_Click(object sender, EventArgs e)
        {
            if (currentprogram != null)
            {
                // SingleOrDefault throws if more than one menu program uses the form name
                // "frmRadJalvoTra".
                var definitionProgram = Helper.loginResult.jalvoTras.Where(x => x.FormName == "frmRadJalvoTra").SingleOrDefault();

                if (definitionProgram != null)
                {
                    frmRadJalvoTra def = new frmRadJalvoTra();
                    def.SelectedRowId = currentprogram.program.ID;

                    OpenProgram(definitionProgram, def);
                }
            }
        }
        /// <summary>
        /// Enables export buttons from the program and its form flags. CSV export is off for
        /// pivot-table programs, and Excel export without grouping also requires the program ID to
        /// pass ExportToExcelNoGroupingEnabled.
        /// </summary>
        private void HandleEnableExportButtons(Rad3Program radprogram)
        {
            if (radprogram != null && radprogram.program != null)
            {
                radBtnExportToCsv.Enabled = !radprogram.program.PivotTable && !currentprogram.MdiChild.DisableExportToCsv;
                radBtnExportToExcelNoGrouping.Enabled = ExportToExcelNoGroupingEnabled(radprogram.program.ID) && !currentprogram.MdiChild.DisableExportToExcelGrouping;
                radBtnExportToExcel.Enabled = !currentprogram.MdiChild.DisableExportToExcel;
            }
        }
        /// <summary>
        /// Only program IDs 303, 1234 and 1346 return true; for example 1234 gives true and 1235
        /// gives false.
        /// </summary>
        private bool ExportToExcelNoGroupingEnabled(int programId)
        {
            var exportToExcelNoGroupingEnabled = new List<int> { 303, 1234, 1346 };
            return exportToExcelNoGroupingEnabled.Contains(programId);
        }

        /// <summary>
        /// Leading and trailing spaces are removed, so a box holding only spaces reads as an empty
        /// string.
        /// </summary>
        public string CustomSearchText
        {
            get
            {
                return this.radCustomSearchBox.Text.Trim();
            }
        }
        /// <summary>
        /// Focuses the dock window hosting the given form. The cast assumes the form's direct
        /// parent is a DockWindow, as it is for forms docked in OpenProgramInternal. Calls are
        /// ignored while a layout is loading.
        /// </summary>
        public void SetActiveWindow(mdiChild _mdiChild)
        {
            if (IsLayoutLoading) return;
            if (_mdiChild != null && radDock1.ActiveWindow != _mdiChild.Parent)
            {
                radDock1.ActiveWindow = (DockWindow)_mdiChild.Parent;
            }
        }

        /// <summary>
        /// These three properties read and set the ribbon toggle buttons directly, so setting them
        /// updates the ribbon.
        /// </summary>
        public bool IsFilterRow
        {
            get { return radToogleFilterRow.IsChecked; }
            set { radToogleFilterRow.IsChecked = value; }
        }
        public bool IsRowCount
        {
            get { return radToggleRowCount.IsChecked; }
            set { radToggleRowCount.IsChecked = value; }
        }
        public bool IsGroupPanel
        {
            get { return radToogleGroupPanel.IsChecked; }
            set { radToogleGroupPanel.IsChecked = value; }
        }
        internal HostWindow GetHostWindow(Control mdiChild)
        {
            return radDock1.GetHostWindow(mdiChild);
        }
        /// <summary>
        /// A null frm matches only the program's main instance (MainProgram). Otherwise both
        /// program and form must match; the first match wins and null means none is open.
        /// </summary>
        private Rad3Program GetRad3Program(MyjalvoTraSystem program, mdiChild frm)
        {
            if (frm == null)
            {
                return hOpenPrograms.Where(p => p.program == program && p.MainProgram).FirstOrDefault();
            }
            else
            {
                return hOpenPrograms.Where(p => p.program == program && p.MdiChild == frm).FirstOrDefault();
            }
        }
        private async Task<Rad3Program> CreateRad3Program(MyjalvoTraSystem program, mdiChild doc)
        {
            return await CreateRad3Program(program, doc, null);
        }
        /// <summary>
        /// Builds or completes a Rad3Program. A null doc creates the main form, embedded and
        /// borderless, and marks the program as MainProgram. The result is registered in
        /// hOpenPrograms, so GetRad3Program finds it next time.
        /// </summary>
        private async Task<Rad3Program> CreateRad3Program(MyjalvoTraSystem program, mdiChild doc, Rad3Program preCreatedRadProgram)
        {
            Rad3Program radprogram = preCreatedRadProgram;
            if (preCreatedRadProgram == null)
            {
                radprogram = new Rad3Program();
            }
            radprogram.program = program;

            if (doc == null)
            {
                // IsWindowsForm is read after program is assigned above; otherwise a generic
                // frmRadTableEdit hosts the program.
                if (radprogram.IsWindowsForm)
                {
                    doc = FormLoader.CreateForm(program, program.FormName);
                }
                else
                {
                    doc = new frmRadTableEdit();
                }

                doc.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                doc.TopLevel = false;
                doc.Dock = DockStyle.Fill;

                radprogram.MainProgram = true;
            }

            doc.RadProgram = radprogram;
            // GridLayouts and Currentprogram are updated before the filters are built, so code run
            // by AddFilters sees this program as current.
            GridLayouts.ReplaceProgram(radprogram);
            doc.Program = program;
            Currentprogram = radprogram;

            var detailview = new RadDetailView
            {
                RadProgram = radprogram
            };

            var filterview = new RadFilterView
            {
                RadProgram = radprogram
            };
            // Filters are built only for custom Windows Forms programs: widget filters first, then
            // one filter per combo.
            if (!(doc is frmRadTableEdit) && radprogram.IsWindowsForm)
            {
                var widgets = radprogram.Widgets;
                if (widgets != null && widgets.Any())
                {
                    foreach (var widget in widgets)
                    {
                        // For program ID 1399 the employee widget's checked values are cleared
                        // before it is added as a filter.
                        if (widget.Control is jalvoTra.RadFilter.RadFilterViewEmployeeItem && program.ID == 1399)
                        {
                            ((jalvoTra.RadFilter.RadFilterViewEmployeeItem)widget.Control).AdvanceCompanyComBo.CheckhedValues = string.Empty;
                        }
                        await filterview.AddFilters(null, null, program.ID, widget.Control as IRadFilterViewItem);
                    }
                }

                var comboesOrdered = new List<MyjalvoTraCombo>();

                if (filterview.RadProgram.ProgramData.Combos != null)
                {
                    comboesOrdered = filterview.RadProgram.ProgramData.Combos.ToList();

                    // Programs 1565 and 1568 get their combo filters in ascending combo ID; others
                    // keep the order of ProgramData.Combos.
                    if (program.ID == 1565 || program.ID == 1568) comboesOrdered = comboesOrdered.OrderBy(x => x.ID).ToList();

                    foreach (var combo in comboesOrdered)
                    {
                        // Programs 1394 and 1399 skip combos whose SQLName ends with Employees;
                        // for example a combo named ActiveEmployees gets no filter.
                        if ((program.ID == 1394 || program.ID == 1399) && combo.SQLName.EndsWith("Employees"))
                        {
                            continue;
                        }

                        // The combo's data comes from the ComboSources table named after its
                        // ColumnName.
                        await filterview.AddFilters(
                            combo,
                            filterview.RadProgram.ProgramData.ComboSources.Tables[combo.ColumnName], 0, null);

                    }
                }
            }

            radprogram.MdiChild = doc;
            radprogram.FilterView = filterview;
            radprogram.DetailView = detailview;
            radprogram.DetailsElementHost = detailsElementHostWpf;

            doc.Dock = DockStyle.Fill;
            filterview.Dock = DockStyle.Fill;
            detailview.Dock = DockStyle.Fill;

            doc.Tag = radprogram;
            doc.Text = Translations.Translation.GetTranslation(program.MenuName);
            hOpenPrograms.Add(radprogram);
            return radprogram;
        }
        /// <summary>
        /// Collapses each menu in menudic that has no visible content, based on IsMenuVisible.
        /// </summary>
        private void HideEmptyMenus()
        {

            foreach (var menu in menudic.Values)
            {
                menu.Visibility = IsMenuVisible(menu.Items);
            }
        }
        /// <summary>
        /// A menu is visible if it has any entry that is not a registered submenu, or a registered
        /// submenu that is visible itself, checked recursively. An empty collection gives
        /// Collapsed. For example, a menu whose only child is an empty submenu collapses, while one
        /// with a single program item stays visible.
        /// </summary>
        private ElementVisibility IsMenuVisible(RadItemOwnerCollection toolStripItemCollection)
        {
            foreach (var item in toolStripItemCollection)
            {
                var menuItem = (RadMenuItemBase)item;
                if (menuItem is RadMenuItem subMenuItem && menudic.ContainsValue(subMenuItem))
                {
                    if (IsMenuVisible(subMenuItem.Items) == ElementVisibility.Visible)
                    {
                        return ElementVisibility.Visible;
                    }
                }
                else
                {
                    return ElementVisibility.Visible;
                }
            }
            return ElementVisibility.Collapsed;
        }

        /// <summary>
        /// Builds the menu tree in passes, because a child may come before its parent in the list.
        /// Each pass places items whose parent is already in menudic and defers the rest. The loop
        /// stops when everything is placed or a pass places nothing, and items whose parent never
        /// appears are then left out.
        /// </summary>
        private void BuildMenu()
        {
            RadMenu1.Items.Clear();
            RadRibbonBar1.ExitButton.Visibility = ElementVisibility.Hidden;
            RadRibbonBar1.OptionsButton.Visibility = ElementVisibility.Hidden;

            var radmenus = Helper.loginResult.jalvoTraMenuList.ToList();
            var found = true;
            // Example: A (ID 1, no parent), B (ID 2, parent 3), C (ID 3, parent 1). Pass one
            // places A and C under A and defers B. Pass two places B under C, and the list is then
            // empty.
            while (found && radmenus.Count > 0)
            {
                var temp = radmenus.ToList();
                radmenus.Clear();
                found = false;
                foreach (var radmenu in temp)
                {
                    RadMenuItem radMenuItem = null;
                    RadMenuItem newMenuItem = new RadMenuItem(radmenu.Name);
                    newMenuItem.Tag = radmenu.Name;
                    radMenuItem = newMenuItem;

                    if (radmenu.Icon != null)
                    {
                        // The Icon bytes are decoded as an image through a memory stream.
                        radMenuItem.Image = new System.Drawing.Bitmap(new System.IO.MemoryStream(radmenu.Icon));
                    }

                    if (!radmenu.ParentID.HasValue)
                    {
                        // Top-level menus show the image above the text.
                        radMenuItem.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                        radMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                        RadMenu1.Items.Add(radMenuItem);
                        found = true;
                        menudic[radmenu.ID] = radMenuItem;
                    }
                    else
                    {
                        if (menudic.ContainsKey(radmenu.ParentID.Value))
                        {
                            menudic[radmenu.ParentID.Value].Items.Add(radMenuItem);
                            found = true;
                            menudic[radmenu.ID] = radMenuItem;
                        }
                        else
                        {
                            radmenus.Add(radmenu);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Attaches the company search drop-down to radCompanyButton, creates the company tool
        /// window once, and loads the company list. The stored RegEdit company is used only when it
        /// is positive and in that list; otherwise the user's login company is used, so a stored 0
        /// falls back to the login company.
        /// </summary>
        private void BuildCompanyDropDownAndToolWindow()
        {
            var content = new CompanySearchControl();
            content.BorderStyle = System.Windows.Forms.BorderStyle.None;
            content.customcombo = radCompanyButton;
            content.EnableF5 = true;
            radCompanyButton.DropDownControl = content;
            if (twCompanyDetail == null)
            {
                twCompanyDetail = Create_ToolCompanyInformation(null);
            }
            radCompanyButton.SelectedValueChanged += RadCompanyButton_SelectedValueChanged;

            Helper.companies = Helper.GetElbeLixCompaniesFromDataTable(Helper.loginResult.Companies);
            using (RegEdit regEdit = new RegEdit())
            {
                var companyid = regEdit.Company;
                if (companyid <= 0 || Helper.companies.Find(x => x.Id == companyid) == null)
                {
                    companyid = Helper.loginResult.UserLogin.Company;
                }

                // Details are filled before the drop-down, and FillCompanyDetail is called with
                // false.
                this.FillCompanyDetail(companyid, false);
                FillCompanyDropDownWithCompaniesAndSelectDefault(companyid);
            }
        }

        /// <summary>
        /// Creates and shows the alert on the UI thread through BeginInvoke, so callers on other
        /// threads can use it. The alert is kept in rda, which ContentElement_Click reads.
        /// </summary>
        protected void ShowDesktopNotification(string captionText, string contentText, System.Drawing.Image contentImage, EventHandler clickEvent)
        {
            Telerik.WinControls.UI.DesktopAlertManager.Instance.SetActiveScreen(Screen.FromControl(this));
            this.BeginInvoke(new MethodInvoker(() =>
            {
                rda = new RadDesktopAlert()
                {
                    AutoCloseDelay = 15,
                    AutoClose = true,
                    CaptionText = captionText,
                    ContentText = contentText,
                    PlaySound = true,
                    ShowOptionsButton = false,
                    ContentImage = contentImage,
                };

                // A click handler is attached only when given; ContentElement_Click is one such
                // handler.
                if (clickEvent != null)
                {
                    rda.Popup.AlertElement.ContentElement.Click += clickEvent;
                }

                rda.Show();
            }));

        }
        /// <summary>
        /// Shows the last alert's full text and caption in a modal dialog centred on the main form.
        /// </summary>
        private void ContentElement_Click(object sender, EventArgs e)
        {
            FrmShowTextInfo frm = new FrmShowTextInfo(rda.ContentText, rda.CaptionText, this.Icon, true)
            {
                StartPosition = FormStartPosition.CenterParent
            };
            frm.ShowDialog();
        }

        /// <summary>
        /// Shows a company's popup comment, looked up on a background thread, as a message box on
        /// the UI thread. Users below the forhandler level see nothing, and so does a company with
        /// a null or empty comment, since the query maps null to an empty string.
        /// </summary>
        private async void CompanyPopupcommentNotification(int CompanyID, string CompanyName)
        {
            Telerik.WinControls.UI.DesktopAlertManager.Instance.SetActiveScreen(Screen.FromControl(this));

            if (!Helper.IsUserAtLeastForhandler()) return;
            await Task.Run(() =>
           {
               var comment = Helper.ExecuteScalar("SELECT isnull(PopupComment,'') FROM companies with (nolock) WHERE ID = " + CompanyID.ToString()).ToString();
               if (!string.IsNullOrEmpty(comment))
               {
                   // HTML detection runs off the UI thread; the caption is formed as the ID, a
                   // hyphen and the company name.
                   bool useHtml = Helper.IsHtml(comment);
                   this.BeginInvoke(new MethodInvoker(() =>
                   {
                       if (useHtml)
                       {
                           elbeLix.HtmlMessageBox.Show(Instance, comment, CompanyID.ToString() + " - " + CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                       }
                       else
                       {
                           MessageBox.Show(Instance, comment, CompanyID.ToString() + " - " + CompanyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                       }
                   }));
               }
           });
        }
        #endregion PRIVATE METHODS
    }
}
