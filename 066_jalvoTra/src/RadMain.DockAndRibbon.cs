/*
 * Manages the main ribbon form's docked documents and ribbon. It tears down a closed document's
 * ribbon groups and tool-window contents, and sizes filter and detail editors to fit their tool
 * windows. It keeps floating windows moving with the form and forwards ribbon clicks to the
 * current program as string commands. It also finds the active phone call for the user's
 * extension, looks up companies for the other party's number, and fills the call-info dropdowns.
 * Ribbon settings are saved through registry helpers under keys that include WLOperatorId, and
 * setters that sync a toggle detach its change handler first so the command is not sent back.
 */
using AutoMapper;
using CommonDTO;
using ContractRating.Contracts;
using jalvoTra.Helpers;
using jalvoTra.RadFilter;
using elbeLix;
using Serilog;
using SMSGateway.Contracts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI.PivotGrid;

namespace jalvoTra
{
    public partial class RadMain : Telerik.WinControls.UI.RadRibbonForm
    {
        /// <summary>
        /// Only children whose Tag is a Rad3Program are torn down; any other child returns at once.
        /// SetActiveRowId and RemoveRibbonGroups run while the program is still live, before it
        /// leaves hOpenPrograms and is disposed. The child form is then removed from every
        /// remaining program's FormChildren list before it is disposed itself.
        /// </summary>
        internal void DocumentClosed(mdiChild mdiChild)
        {
            if (!(mdiChild.Tag is Rad3Program rProgram))
                return;
            SetActiveRowId(rProgram, true, true);
            RemoveRibbonGroups(rProgram);
            hOpenPrograms.Remove(rProgram);
            rProgram.Dispose();
            this.hOpenPrograms.ForEach(x => x.FormChildren.RemoveAll(t => t == mdiChild));
            mdiChild.Dispose();
            // If the closed program was current, the shared filter, detail and note tool windows
            // still host its controls. Clearing them and nulling Currentprogram makes the size
            // handlers below, which check Currentprogram first, skip them.
            if (this.Currentprogram == rProgram)
            {
                this.Currentprogram = null;
                toolWindow1.Controls.Clear();
                toolWindow1.PerformLayout();
                toolWindow2.Controls.Clear();
                toolWindow2.PerformLayout();
                if (toolWindowERPNote != null)
                {
                    toolWindowERPNote.Controls.Clear();
                    toolWindowERPNote.PerformLayout();
                }
            }
            documentContainer1.PerformLayout();
            // After a close, the dock activates the document that is first in Z-order.
            radDock1.DocumentManager.DocumentCloseActivation = DocumentCloseActivation.FirstInZOrder;
        }

        private void RadBtnExportToExcel_Click(object sender, EventArgs e)
        {
            ExportToExcel(DocumentHelper.DocumentFormatExt.xlsx, false);
        }

        private void RadBtnExportToExcelNoGrouping_Click(object sender, EventArgs e)
        {
            ExportToExcel(DocumentHelper.DocumentFormatExt.xlsx, true);
        }

        private void RadBtnExportToCsv_Click(object sender, EventArgs e)
        {
            ExportToExcel(DocumentHelper.DocumentFormatExt.csv, false);
        }

        /// <summary>
        /// All three export buttons come here and differ only in format and the noGrouping flag.
        /// For example, the no-grouping button sends (xlsx, true) to the current child form's
        /// OnExportToExcel. Nothing happens when there is no current program or child form.
        /// </summary>
        private void ExportToExcel(DocumentHelper.DocumentFormatExt documentFormat, bool noGrouping)
        {
            if (Currentprogram == null || Currentprogram.MdiChild == null) return;
            currentprogram.MdiChild.OnExportToExcel(documentFormat, noGrouping);
        }

        private void RadMain_Deactivate(object sender, EventArgs e)
        {
            // Runs only when no form of this application is active, so open popups are closed when
            // the user switches to another application, but not when focus moves between this
            // application's own forms.
            if (Form.ActiveForm == null)
                PopupManager.Default.CloseAll(RadPopupCloseReason.Mouse);
        }

        /// <summary>
        /// Fits the filter items to toolWindow1, leaving a 10-pixel margin, so a client width of
        /// 250 gives items 240 wide. FilterView's first control is expected to be a FlowLayoutPanel
        /// of filter items. Each item takes the full width, and then its inner editor is sized by
        /// type: a company combo at full width, the first company item inside a WlOperator item at
        /// full width, and the last dropdown of an employee item at width - 2 (238 here).
        /// </summary>
        private void ToolWindow1_SizeChanged(object sender, EventArgs e)
        {
            if (Currentprogram != null && Currentprogram.FilterView != null && Currentprogram.FilterView.Controls.Count > 0)
            {
                int width = toolWindow1.ClientSize.Width - 10;
                foreach (Control control in ((FlowLayoutPanel)Currentprogram.FilterView.Controls[0]).Controls)
                {
                    control.Width = width;
                    var companyItem = control as RadFilterViewCompanyItem;
                    if (companyItem != null)
                    {
                        (companyItem.Controls[1] as RadCompanyCombo).Width = width;
                    }
                    else
                    {
                        RadFilterViewCompanyWlOperatorItem companyWlOperatorItem = control as RadFilterViewCompanyWlOperatorItem;
                        if (companyWlOperatorItem != null)
                        {
                            var companyItems = companyWlOperatorItem.Controls.OfType<RadFilterViewCompanyItem>();
                            var company = companyItems.FirstOrDefault();
                            company.Width = width;
                        }
                        else
                        {
                            if (control is RadFilterViewEmployeeItem employeeComp)
                            {
                                employeeComp.Controls.OfType<Telerik.WinControls.UI.RadDropDownList>().LastOrDefault().Width = width - 2;
                            }
                            else { 
                            // Any item that matches none of the types above is treated as a
                            // RadFilterViewItem whose first child is a RadDropDownList.
                            RadDropDownList c = (RadDropDownList)(control as RadFilterViewItem).Controls[0];
                            
                            // An empty dropdown keeps its width, and only the item is set (again)
                            // to the full width.
                            if (c.Items.Count > 0)
                            {
                                c.Width = width - 2;
                            }
                            else
                                control.Width = width;
                        }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sizes every row of a detail panel to clientWidth - 21 and then fits each row's editors
        /// to the space beside the row's label. Compact editors (dropdowns, company combos,
        /// buttons, single-line text boxes and anything not matched) get row width - label width -
        /// 3. Wide editors (image editor, multiline text, web browser, HTML editor) are measured
        /// from the label's Left instead, so they can span the row beneath the label. For example,
        /// clientWidth 400 gives rows 379 wide, and with a 120-pixel label a dropdown gets 379 -
        /// 120 - 3 = 256.
        /// </summary>
        public static void DetailWindowSizeChanged(RadScrollablePanel scrollpanel, int clientWidth)
        {
            if (scrollpanel.PanelContainer.Controls.Count > 0)
            {
                FlowLayoutPanel flowLayoutPanel = (FlowLayoutPanel)scrollpanel.PanelContainer.Controls[0];
                foreach (Control control in flowLayoutPanel.Controls)
                {
                    control.Width = clientWidth - 21;
                    // Every row in the flow panel is cast to RadDetailViewItem, because RadLabel1
                    // supplies the measurements.
                    RadDetailViewItem rDetailitem = (RadDetailViewItem)control;
                    int intLeft = 3;// Here is the hardcoded 3, in the RadDetailViewItem amkie the distance between the labels and items.
                    foreach (Control control2 in control.Controls)
                    {
                        // Labels keep their own size.
                        if (control2 is RadLabel)
                            continue;
                        if ((control2 is RadDropDownList) || (control2 is RadCompanyCombo))
                        {
                            control2.Width = (control.Width - rDetailitem.RadLabel1.Width - intLeft);
                            continue;
                        }
                        if (control2 is RadButton)
                        {
                            control2.Width = (control.Width - rDetailitem.RadLabel1.Width - intLeft);
                            continue;
                        }

                        // AutoSize is turned off before the width is set, and each child of the
                        // image editor gets the same width.
                        if (control2 is ImageEditor imageEditor)
                        {
                            imageEditor.AutoSize = false;
                            imageEditor.Width = (control.Width - rDetailitem.RadLabel1.Left - intLeft);
                            foreach (Control c2 in imageEditor.Controls)
                            {
                                c2.Width = (control.Width - rDetailitem.RadLabel1.Left - intLeft);
                            }
                        }
                        else if (control2 is RadTextBox)
                        {
                            RadTextBox rTextBox = control2 as RadTextBox;
                            // With label Left at 3 and a row 379 wide, a multiline box gets 379 -
                            // 3 - 2 = 374. The continue skips the rest of the loop body for it.
                            if (rTextBox.Multiline)
                            {
                                control2.Width = (control.Width - rDetailitem.RadLabel1.Left - 2);
                                continue;
                            }
                            else
                            {
                                control2.Width = (control.Width - rDetailitem.RadLabel1.Width - intLeft);
                            }
                        }
                        else if (control2 is WebBrowser)
                        {
                            control2.Width = (control.Width - rDetailitem.RadLabel1.Left - 2);
                        }
                        else if (control2 is DevHtmlEditor)
                        {
                            control2.Width = (control.Width - rDetailitem.RadLabel1.Left - 2);
                        }
                        else
                        {
                            control2.Width = (control.Width - rDetailitem.RadLabel1.Width - intLeft);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every resize of the details tool window. The hosted element is fitted first, and
        /// then the detail panel is resized, except for pivot-table programs or when DetailView has
        /// no controls.
        /// </summary>
        private void ToolWindow2_SizeChanged(object sender, EventArgs e)
        {
            if (Currentprogram != null)
            {
                ToolWindow toolWindow = sender as ToolWindow;
                // The hosted WPF element is looked at in a method of its own: where WPF is absent
                // (Mono) its type can't load, and there is no element to fit.
                try { FitDetailsElementHost(toolWindow); }
                catch (System.IO.FileNotFoundException) { }
            }
            if (Currentprogram != null && Currentprogram.DetailView.Controls.Count > 0 && !Currentprogram.program.PivotTable)
                DetailWindowSizeChanged((RadScrollablePanel)Currentprogram.DetailView.Controls[0], toolWindow2.ClientSize.Width);
        }

        /// <summary>
        /// Resizes the host to the tool window's full client area, but only when the sender is a
        /// ToolWindow, the host has a child, and the host is not AutoSize.
        /// </summary>
        private void FitDetailsElementHost(ToolWindow toolWindow)
        {
            if (!(toolWindow == null) &&
                !(Currentprogram.DetailsElementHost?.Child == null) &&
                !Currentprogram.DetailsElementHost.AutoSize)
            {
                Currentprogram.DetailsElementHost.Size = toolWindow.ClientSize;
            }
        }

        /// <summary>
        /// The setup and search groups are single element instances shared by all tabs. Each tab
        /// switch moves them from the old tab to the new one at positions 0 and 1, so they always
        /// lead the selected tab. The Contains checks stop them from being inserted twice when a
        /// tab already holds them.
        /// </summary>
        private void RadRibbonBar1_CommandTabSelecting(object sender, CommandTabSelectingEventArgs args)
        {
            HandleBlinkingAdvanceDateTimeInRibbon(args);
            if (args.OldCommandTab != null)
            {
                if (args.OldCommandTab.Items.Contains(ribbonBarGroupSetup))
                    args.OldCommandTab.Items.Remove(ribbonBarGroupSetup);
                if (args.OldCommandTab.Items.Contains(ribbonBarGroupSearch))
                    args.OldCommandTab.Items.Remove(ribbonBarGroupSearch);
            }
            if (args.NewCommandTab != null)
            {
                if (!args.NewCommandTab.Items.Contains(ribbonBarGroupSetup))
                    args.NewCommandTab.Items.Insert(0, ribbonBarGroupSetup);
                if (!args.NewCommandTab.Items.Contains(ribbonBarGroupSearch))
                    args.NewCommandTab.Items.Insert(1, ribbonBarGroupSearch);
            }
        }

        /// <summary>
        /// When the new tab is the home tab, the AdvanceDateTime group on home is made visible.
        /// Otherwise the group is collapsed on the tab being left, so leaving home hides it there.
        /// A tab without a group with that name is left unchanged.
        /// </summary>
        private void HandleBlinkingAdvanceDateTimeInRibbon(CommandTabSelectingEventArgs args)
        {
            bool isMainTab = this.RibbonHomeTab == args.NewCommandTab;
            RibbonTab tab = isMainTab ? this.RibbonHomeTab : args.OldCommandTab;

            if (tab != null)
            {
                var btnGroupBlink = tab.Items.FirstOrDefault(w => w.Name.IsEquals("AdvanceDateTimeElementBtnGroup"));
                if (btnGroupBlink != null)
                {
                    btnGroupBlink.Visibility = isMainTab ? ElementVisibility.Visible : ElementVisibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Floating windows keep their offset from the form's previous location. For example, with
        /// OldLocation (100,100), a window at (300,150) and the form moved to (120,100): offsetX =
        /// -200, newX = 320, offsetY = -50, newY = 150. On the first move after ResizeEnd
        /// (IsStartMoving), windows on a different screen than the form are listed in flowWinList
        /// and stay where they are until the next ResizeEnd clears that list.
        /// </summary>
        private void RadMain_LocationChanged(object sender, EventArgs e)
        {
            foreach (FloatingWindow flow in this.radDock1.FloatingWindows)
            {
                if (IsStartMoving)
                {
                    if (flowWinList == null)
                        flowWinList = new List<FloatingWindow>();
                    if (!IsFloatingWinWithMainForm(flow))
                    {
                        flowWinList.Add(flow);
                    }
                }
                int offsetX = OldLocation.X - flow.Location.X;
                int newX = this.Location.X - offsetX;
                int offsetY = OldLocation.Y - flow.Location.Y;
                int newY = this.Location.Y - offsetY;
                if (flowWinList != null && flowWinList.Contains(flow))
                    continue;
                flow.Location = new Point(newX, newY);
            }
            // OldLocation must be updated after the loop, because every offset above is measured
            // from the previous location. IsStartMoving is cleared so the screen check runs only
            // on the first move.
            OldLocation = Location;
            IsStartMoving = false;
        }

        /// <summary>
        /// Compares the screens under the two windows' top-left corners by device name.
        /// </summary>
        private bool IsFloatingWinWithMainForm(FloatingWindow flow)
        {
            return Screen.FromPoint(flow.Location).DeviceName == Screen.FromPoint(this.Location).DeviceName;
        }

        private void RadMain_ResizeEnd(object sender, EventArgs e)
        {
            // Arms the screen check for the next move and drops the list of windows that stay in
            // place.
            IsStartMoving = true;
            flowWinList = null;
        }

        /// <summary>
        /// Records the detail panel's dock state only for changes the user makes. While
        /// bischangedbyprogrammer is set, the code's own state changes are ignored.
        /// </summary>
        private void RadDock1_DockStateChanged(object sender, DockWindowEventArgs e)
        {
            if (bischangedbyprogrammer)
                return;
            if (e.DockWindow == toolWindow2)
            {
                this.dockStateofDetailPanel = e.DockWindow.DockState;
            }
        }

        /// <summary>
        /// Asks the program's child form whether it may close. If it refuses, the program is opened
        /// again with its existing child and parameter, _isClosingAppCanceled is set, and the close
        /// is cancelled. Otherwise the close event runs, DocumentClosed tears the document down,
        /// and the layout title is refreshed. An exception is shown to the user and does not cancel
        /// the close.
        /// </summary>
        private void RadDock1_DockWindowClosing(object sender, DockWindowCancelEventArgs e)
        {
            DockWindow closingWindow = e.NewWindow;
            if (closingWindow != null && closingWindow.Controls.Count > 0)
            {
                try
                {
                    Rad3Program closingprogram = closingWindow.Controls[0].Tag as Rad3Program;
                    if (closingprogram != null)
                    {
                        bool canClose = closingprogram.MdiChild.FormClosing();
                        if (!canClose)
                        {
                            OpenProgram(closingprogram.program, closingprogram.MdiChild, null, null, closingprogram.Parameter);
                            _isClosingAppCanceled = true;
                            e.Cancel = true;
                            return;
                        }
                        closingprogram.MdiChild.CallFormCloseEvent();
                        this.DocumentClosed(closingprogram.MdiChild);
                        SetSaveLayoutTitle();
                    }
                }
                catch (Exception ex)
                {

                    Helper.ShowException(ex);
                }
            }
        }

        #region Pivot Ribbon
        /// <summary>
        /// Reads the toggle live, so it always reflects the ribbon's current state.
        /// </summary>
        public bool PivotFieldsVisible { get { return radToggleButtonShowPivotFieldList.ToggleState == ToggleState.On; } }

        /// <summary>
        /// Each pivot menu item sends a lowercase command string to the current program. With no
        /// program open, it does nothing.
        /// </summary>
        private void RadMenuItemLoadDefaultPivot_Click(object sender, EventArgs e)
        {
            if (Currentprogram != null)
                Currentprogram.OnCommand("loaddefault", null);
        }
        private void RadMenuItemLoadPivotLayout_Click(object sender, EventArgs e)
        {
            if (Currentprogram != null)
                Currentprogram.OnCommand("loadlayout", null);
        }

        private void RadMenuItemSaveDefaultPivot_Click(object sender, EventArgs e)
        {
            if (Currentprogram != null)
                Currentprogram.OnCommand("savedefault", null);
        }

        private void radMenuItemSavePivotLayout_Click(object sender, EventArgs e)
        {
            if (Currentprogram != null)
                Currentprogram.OnCommand("savelayout", null);
        }

        /// <summary>
        /// Sends the field list's new visibility along with the command.
        /// </summary>
        private void RadToggleButtonShowPivotFieldList_ToggleStateChanged_1(object sender, StateChangedEventArgs args)
        {
            if (Currentprogram != null)
                Currentprogram.OnCommand("showfieldlist", PivotFieldsVisible);
        }
        #endregion

        #region Custom search
        private void RadCustomSearchButton_Click(object sender, EventArgs e)
        {
            if (Currentprogram != null)
            {
                Currentprogram.OnCustomSearch();
            }
        }

        /// <summary>
        /// Enter acts like the search button. Passing nulls works because the button handler
        /// ignores its arguments.
        /// </summary>
        private void RadCustomSearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                RadCustomSearchButton_Click(null, null);
            }
        }
        #endregion

        private void RadToggleButtonExportVisual_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (Currentprogram != null)
                Currentprogram.OnCommand("ExportVisual", PivotExportVisualSettings);
        }

        private void RadToggleButtonTabular_Compact_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (Currentprogram != null)
                Currentprogram.OnCommand("Tabular_Compact", PivotTabularCompact);
        }

        private void RadToggleButtonFirst_Last_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (Currentprogram != null)
                Currentprogram.OnCommand("First_Last", PivotTotalRowPositionFirstLast);
        }

        public bool PivotExportVisualSettings { get { return radToggleButtonExportVisual.ToggleState == ToggleState.On; } }

        /// <summary>
        /// The setter lets code sync the toggle to a program's state. It detaches the change
        /// handler while setting the toggle so that the Tabular_Compact command is not sent back to
        /// the program.
        /// </summary>
        public bool PivotTabularCompact
        {
            get
            {
                return radToggleButtonTabular_Compact.ToggleState == ToggleState.On;
            }
            set
            {
                radToggleButtonTabular_Compact.ToggleStateChanged -= RadToggleButtonTabular_Compact_ToggleStateChanged;
                radToggleButtonTabular_Compact.ToggleState = value ? ToggleState.On : ToggleState.Off;
                radToggleButtonTabular_Compact.ToggleStateChanged += RadToggleButtonTabular_Compact_ToggleStateChanged;
            }
        }

        /// <summary>
        /// Same pattern as PivotTabularCompact, for the First_Last command.
        /// </summary>
        public bool PivotTotalRowPositionFirstLast
        {
            get
            {
                return radToggleButtonFirst_Last.ToggleState == ToggleState.On;
            }
            set
            {
                radToggleButtonFirst_Last.ToggleStateChanged -= RadToggleButtonFirst_Last_ToggleStateChanged;
                radToggleButtonFirst_Last.ToggleState = value ? ToggleState.On : ToggleState.Off;
                radToggleButtonFirst_Last.ToggleStateChanged += RadToggleButtonFirst_Last_ToggleStateChanged;
            }
        }

        public bool PivotShowGraph
        {
            get
            {
                return radToggleButtonShowGraph.ToggleState == ToggleState.On;
            }
        }

        public bool IntelligentSearch
        {
            get
            {
                return toggleBtnIntelligentSearch.ToggleState == ToggleState.On;
            }
        }

        public bool ReloadActiveWindowsOnly
        {
            get
            {
                return toggleBtnReloadActiveWindows.ToggleState == ToggleState.On;
            }
        }

        private void RadToggleButtonShowGraph_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (Currentprogram != null)
                Currentprogram.OnCommand("ShowGraph", PivotShowGraph);
        }


        /// <summary>
        /// Polls the active calls and acts on the first one that involves the user's extension or
        /// the override extension. For a matching call, the phone button shows the other party's
        /// number and name, the number is stored in lastphonenumber, and the company lookup runs;
        /// the method then returns true. With no match, it reuses lastphonenumber or shows an info
        /// message, and returns false. A failed response shows its first error and returns false. A
        /// missing extension with no override shows a message and returns true.
        /// </summary>
        private async Task<bool> CheckHasNewCall()
        {
            // Reset on every poll so an override found earlier does not carry over to a user who
            // has an extension.
            extensionOverride = null;
            if (string.IsNullOrWhiteSpace(Helper.loginResult.UserLogin.Extension))
            {
                // Only when WLOperatorId is not 1 is an extension looked up by login among company
                // 2776's employees.
                if (Helper.loginResult.System.WLOperatorId != 1)
                {
                    extensionOverride = GetZalmenixEmployeeExtension(Helper.loginResult.UserLogin.Login);
                }
                if (string.IsNullOrWhiteSpace(extensionOverride))
                {
                    RadMessageBox.Show(this, Translations.Translation.GetTranslation("Your phone extension is empty"));
                    return true;
                }
            }
            var companyId = Helper.loginResult.UserLogin.Company;

            // With an override extension, calls are requested for company 2776 instead of the
            // user's own company.
            if (!string.IsNullOrWhiteSpace(extensionOverride))
            {
                companyId = 2776;
            }

            var response = await callClient.GetActiveCalls(companyId);

            if (!response.Success)
            {
                string errorMessage = response.Errors.Any() ? response.Errors.First().Message : "Something went wrong";
                RadMessageBox.Show(this, Translations.Translation.GetTranslation(errorMessage));
                return false;
            }

            var calls = response.Data;

            foreach (var call in calls)
            {
                if (!call.IsMyExtension(Helper.loginResult.UserLogin.Extension) && (string.IsNullOrWhiteSpace(extensionOverride) || !call.IsMyExtension(extensionOverride)))
                {
                    continue;
                }

                // The dropdowns are emptied before the UI update is queued, so stale company items
                // disappear at once.
                rBtnShowCompany.Items.Clear();
                rBtnCreateTask.Items.Clear();

                // BeginInvoke runs the button update and lookup on the form's thread after the
                // await.
                BeginInvoke(new MethodInvoker(() =>
                {
                    // Index 0 of the result is used as the number and index 1 as the name.
                    string[] numberAndName = call.GetOtherNumberAndName(string.IsNullOrWhiteSpace(extensionOverride) ? Helper.loginResult.UserLogin.Extension : extensionOverride);

                    rBtnPhone.Visibility = Telerik.WinControls.ElementVisibility.Visible;

                    // Only the text before the first comma is kept, so a name "Desk A,Floor 2"
                    // shows as "<number> - Desk A". An empty name adds no dash.
                    string fromname = GetFromName(numberAndName[1]);
                    if (!(fromname == ""))
                        fromname = " - " + fromname;

                    rBtnPhone.Text = numberAndName[0] + fromname;
                    lastphonenumber = numberAndName[0];
                    // Calling back with a non-empty phone takes the lookup branch instead of
                    // polling again, using the action stored in cit.
                    CallInfoButton_Click(cit, numberAndName[0]);
                }));
                return true;
            }

            if (!string.IsNullOrEmpty(lastphonenumber))
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    CallInfoButton_Click(cit, lastphonenumber);
                }));
            }
            else
            {
                RadMessageBox.Show(this, Translations.Translation.GetTranslation("No action is performed"), "CTRL + F12", MessageBoxButtons.OK, RadMessageIcon.Info);
            }

            return false;
        }

        /// <summary>
        /// Returns the Extension only when exactly one employee row of company 2776 matches the
        /// login. A null table, no rows or several rows give null.
        /// </summary>
        private string GetZalmenixEmployeeExtension(string login)
        {
            var result = MDIMain.GetDataTable("SELECT ID, Name, Login, Extension FROM Employees (NOLOCK) WHERE Company = 2776 AND Login = @Login", "@Login", login);
            if (result != null)
            {
                if (result.Rows.Count == 1)
                {
                    return Helper.GetText(result.Rows[0], "Extension");
                }
                    
            }
            return null;
        }

        /// <summary>
        /// Stores the chosen action in cit first, because the menu-item clicks and the call back
        /// from CheckHasNewCall read that field. An empty phone starts a poll, which comes back
        /// here with a number. A non-empty phone looks up companies and acts according to cit.
        /// </summary>
        private async void CallInfoButton_Click(CallInfoType cit, string phone = "")
        {
            this.cit = cit;
            if (String.IsNullOrEmpty(phone))
            {
                
                await CheckHasNewCall();
            }
            else
            {
                DataTable dt = GetCompanyPhone(phone);
                switch (this.cit)
                {
                    case CallInfoType.ShowCompany:
                        FillShowCompanyItems(dt, rBtnShowCompany);
                        // When switchCompany is set and the number matches exactly one company,
                        // that company is selected at once, and the flag is cleared so this
                        // happens only once.
                        if (switchCompany && dt != null && dt.Rows.Count == 1)
                        {
                            Helper.ChangeCompany(Helper.GetInt(dt.Rows[0], "ID"));
                            switchCompany = false;
                        }
                        break;
                    case CallInfoType.CreateTask:
                        FillShowCompanyItems(dt, rBtnCreateTask, phone);
                        break;
                    // Opens the add-company dialog modally with the matches. The finally block
                    // restores the cursor even if the dialog throws.
                    case CallInfoType.AddCompany:
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            frmAddCompanyPhone frmAcp = new frmAddCompanyPhone(dt, phone) { Owner = this };
                            frmAcp.ShowDialog();
                        }
                        finally
                        {
                            this.Cursor = Cursors.Default;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the dropdown with one item per company row, captioned "ID - NAME", and keeps
        /// the ID in AccessibleName so the click can parse it back. For example, row ID 42 NAME
        /// "Acme" gives the caption "42 - Acme".
        /// </summary>
        private void FillShowCompanyItems(DataTable dt, RadDropDownButtonElement button, string phone = "")
        {
            button.Items.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                RadMenuItem item = new RadMenuItem
                {
                    Text = dr["ID"]?.ToString() + " - " + dr["NAME"].ToString(),
                    AccessibleName = dr["ID"].ToString()
                };
                item.Click += (sender, e) =>
                {
                    RadMenuItem cmbItem = sender as RadMenuItem;
                    var cId = Convert.ToInt32(cmbItem.AccessibleName);
                    // Reads the cit field when the item is clicked, not when it was built.
                    // AddCompany and any other value do nothing here.
                    switch (cit)
                    {
                        case CallInfoType.ShowCompany:
                            Helper.ChangeCompany(cId);
                            break;
                        case CallInfoType.CreateTask:
                            // The task form opens for the chosen company with the calling number,
                            // and ChangeCompany = false.
                            var frm = new frmRadTaskDetail(phone, new Font("Calibri", 11f)) { ChangeCompany = false, CompanyId = cId, Program = Helper.GetTaskProgram() };
                            Instance.OpenForm(frm.Program, frm);
                            break;
                    }
                };
                button.Items.Add(item);
            }
        }
        /// <summary>
        /// Each of the three buttons passes no phone, so every action starts with a poll for the
        /// current call.
        /// </summary>
        private void RBtnShowCompany_Click(object sender, EventArgs e)
        {
            CallInfoButton_Click(CallInfoType.ShowCompany);
        }

        private void RBtnCreateTask_Click(object sender, EventArgs e)
        {
            CallInfoButton_Click(CallInfoType.CreateTask);
        }

        private void RBtnAddToCompany_Click(object sender, EventArgs e)
        {
            CallInfoButton_Click(CallInfoType.AddCompany);
        }


        /// <summary>
        /// An empty phone skips the stored procedure and returns null.
        /// </summary>
        private DataTable GetCompanyPhone(string phone)
        {
            DataTable dt = null;
            if (phone != "")
            {
                string ssql = "EXEC GetCompaniesFromPhones @mobile";
                dt = MDIMain.GetDataTable(ssql, "@mobile", phone);
            }
            return dt;
        }

        /// <summary>
        /// Returns "" for null or empty input; otherwise the text before the first comma, or the
        /// whole text if it has no comma.
        /// </summary>
        private string GetFromName(string p)
        {
            string fromname = "";
            if (!String.IsNullOrEmpty(p))
            {
                fromname = p;
                if (p.Contains(','))
                    fromname = p.Split(',')[0];
            }
            return fromname;
        }

        private void TBtnCallInfo_Click(object sender, EventArgs e)
        {

            // The call-details group is shown when the toggle does not read On here, and collapsed
            // otherwise.
            if (toggleBtnShowCallInfo.ToggleState != ToggleState.On)
                radCallDetailsBarGroup.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            else
                radCallDetailsBarGroup.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        }

        /// <summary>
        /// Saves the new state through RegEdit and then applies it, passing the value explicitly so
        /// the registry handler lookup below is skipped.
        /// </summary>
        private void ToggleBtnShowExport_CheckStateChanged(object sender, EventArgs e)
        {
            bool isShownExportRibbon = this.toggleBtnShowExport.ToggleState == ToggleState.On;

            using (var registry = new RegEdit())
            {
                registry.ExportVisible = isShownExportRibbon.ToString();
            }
            HandleShowingExportRibbonButton(isShownExportRibbon);
        }

        /// <summary>
        /// With no argument, the setting is read from registryHandler under
        /// "&lt;WLOperatorId&gt;_ShowButtonOFExportToExcel", and a missing or unparsable value
        /// counts as shown. The export group is visible only if the setting is on and a program is
        /// open. The result is written back on every call, so for operator 5 with stored "False"
        /// the group collapses and "False" is saved again.
        /// </summary>
        private void HandleShowingExportRibbonButton(bool? bShowExportRibbon = null)
        {
            // Before login there is no operator id to build the key from.
            if (Helper.loginResult == null)
                return;

            bool bOutIsShownExportRibbon = bShowExportRibbon.GetValueOrDefault();
            string operatorName = string.Format("{0}_ShowButtonOFExportToExcel", Helper.loginResult.System.WLOperatorId);

            if (!bShowExportRibbon.HasValue)
            {
                string strValue = registryHandler.GetValue(operatorName, "");
                if (!bool.TryParse(strValue, out bOutIsShownExportRibbon))
                {
                    bOutIsShownExportRibbon = true;
                }
            }

            if (bOutIsShownExportRibbon && Currentprogram != null)
            {
                rrbarExport.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }
            else
            {
                rrbarExport.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            }
            // Only ever switches the toggle On to match the setting, never Off. The handler is
            // detached so the sync does not save and re-run.
            if (bOutIsShownExportRibbon && this.toggleBtnShowExport.ToggleState == ToggleState.Off)
            {
                this.toggleBtnShowExport.CheckStateChanged -= new System.EventHandler(this.ToggleBtnShowExport_CheckStateChanged);
                this.toggleBtnShowExport.ToggleState = ToggleState.On;
                this.toggleBtnShowExport.CheckStateChanged += new System.EventHandler(this.ToggleBtnShowExport_CheckStateChanged);
            }

            registryHandler.SetValue(operatorName, bOutIsShownExportRibbon.ToString());
        }

        private void RadToggleButtonShowCallCompany_Click(object sender, EventArgs e)
        {
            if (toggleBtnShowCallCompany.ToggleState != ToggleState.On)
            {
                radRibbonBarGroupMakeCall.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }
            else
            {
                radRibbonBarGroupMakeCall.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            }
        }

        private void RadRibbonBar1_ExpandedStateChanged(object sender, EventArgs e)
        {
            bool isExpanded = this.RadRibbonBar1.Expanded;
            // Stores the expanded state per operator, for example under "RadRibbonBar_Expanded5".
            this.registryHandler.SetValue("RadRibbonBar_Expanded" + Helper.loginResult.System.WLOperatorId.ToString(), isExpanded.ToString());
        }


        private void ToggleBtnAutoChange_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Goes through the AutoChangeCompany setter, so the new value is also saved.
            AutoChangeCompany = toggleBtnAutoChangeCompany.ToggleState == ToggleState.On;
        }

        /// <summary>
        /// The new state is written to RegEdit. ReloadActiveWindowsOnly itself reads the toggle
        /// live.
        /// </summary>
        private void ToggleBtnReloadActiveWindows_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            using (var registry = new RegEdit())
            {
                registry.ReloadActiveWindowsOnly = args.ToggleState == ToggleState.On;
            }
        }

        private void ToggleBtnIntelligentSearch_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            using (var registry = new RegEdit())
            {
                registry.IntelligentSearch = args.ToggleState == ToggleState.On;
            }
        }

        /// <summary>
        /// Loaded once, on first read, from "Auto_Change_Company_&lt;WLOperatorId&gt;" and cached
        /// in _autoChangeCompany; a blank value counts as false. The setter updates the cache and
        /// saves value.ToString(), the form Convert.ToBoolean reads back.
        /// </summary>
        public bool AutoChangeCompany
        {
            get
            {
                if (!_autoChangeCompany.HasValue)
                {
                    var value = registryHandler.GetValue((string.Format("Auto_Change_Company_{0}", Helper.loginResult.System.WLOperatorId)), "");
                    _autoChangeCompany = !string.IsNullOrWhiteSpace(value) && Convert.ToBoolean(value);
                }
                return _autoChangeCompany.Value;
            }
            set
            {
                _autoChangeCompany = value;
                registryHandler.SetValue(string.Format("Auto_Change_Company_{0}", Helper.loginResult.System.WLOperatorId), value.ToString());
            }
        }
    }
}
