/*
 * Loads one company's PBX data and lays its components out as a tree on the board, with a side
 * panel for unused components. StartProgram picks the active company and loads the main dataset
 * plus phone types, public holiday groups and system URLs. It also loads the employee forwarding
 * schedule, builds the components and binds the DDI and location combos. MakePbxControlTree moves
 * components with nothing attached to the unused panel and removes repeated extensions. It then
 * stacks root components down the left edge, puts linked components one column to the right, and
 * places leftovers through ReTreeForNotInTreeItems. These steps share CreatedPbxControls,
 * CreatedUnusedPbxControls and the treeMaxTop/treeMaxLeft cursor fields, so they must run in this
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ApiClients;
using Communicator.Light.Client;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Responses;
using Communicator.Services.DTO;
using DLLUctlNew;
using JavaScriptValidation;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using PhoneConfig;
using Telerik.WinControls.UI;
using ThreadSafeHandler;

namespace VirtualPBXNew
{

    public abstract partial class VpbxStart : jalvoTra.mdiChild
    {
        /// <summary>
        /// refreshType is passed on to MakeComponents. Both combo handlers are detached first, so
        /// the data binding and the SelectedIndex = 0 set in FillDataInDDICombo cannot fire
        /// Combo_SelectedIndexChanged, which would clear CreatedPbxControls and rebuild mid-load.
        /// </summary>
        internal void StartProgram(VpbxStart.ActionType refreshType = VpbxStart.ActionType.Refresh)
        {
            rCmbDDI.SelectedIndexChanged -= Combo_SelectedIndexChanged;
            cmbCompanyLocation.SelectedIndexChanged -= Combo_SelectedIndexChanged;

            pStart = pEnd;
            isStarting = true;

            if (IsCompanyChange && jalvoTra.Helper.company.Id != null && ActiveCompany != jalvoTra.Helper.company.Id)
            {
                // The board opens on the company chosen in the shell, kept as the active company.
                global::VirtualPBXNew.My.Settings.Default.ActiveCompany = ActiveCompany = jalvoTra.Helper.company.Id;
            }
            else
            {
                // When the shell's company is not taken, the company saved in settings by an
                // earlier run is reused.
                ActiveCompany = global::VirtualPBXNew.My.Settings.Default.ActiveCompany;
            }
            queueStrategiesWithDesc = Common.GetDB().GetQueueStrategiesWithDesc();

            // The strategy descriptions are joined with semicolons; for example, descriptions "A"
            // and "B" give "A;B".
            queueStrategies = string.Join(";", queueStrategiesWithDesc.Values);

            try
            {
                dsIPManager = Common.GetDB().getData2(ActiveCompany, Role, UserName);
                // The parameter array lists the parameter names first and then their values in the
                // same order.
                var ds = jalvoTra.MDIMain.GetDataset(new[] { "PhoneTypes", "PublicHolidays", "zalmenixSystems" },
                   new[]
                   {
                       "SELECT * FROM PBXCommon.dbo.PhoneTypes WITH(NOLOCK) WHERE NOT PhoneType IS NULL ORDER BY PhoneType",
                       "select distinct GroupName from PBXCommon.dbo.PublicHolidays with(nolock) where [Year] = Year(GETDATE())",
                       "SELECT SoftwareURL FROM PBXCommon.dbo.zalmenixSystems WITH(NOLOCK) WHERE WLOperatorId = @WLOperatorId"
                   },
                   new object[] { "@Company", "@WLOperatorId", ActiveCompany, jalvoTra.Helper.loginResult.System.WLOperatorId });

                // Each table is copied because an ADO.NET DataTable can belong to only one
                // DataSet, and adding the original would throw.
                foreach (DataTable table in ds.Tables)
                {
                    dsIPManager.Tables.Add(table.Copy());
                }

                // The async call runs on the thread pool and is waited on synchronously, so the UI
                // thread blocks until the schedule arrives without the await resuming on the UI
                // context.
                var res = Task.Run(async () => await communicatorClient.CurrentStateScheduleForCompany(ActiveCompany, PBX_EMPLOYEE_CFWD)).GetAwaiter().GetResult();
                EmployeeStateScheduleList = res.Data;
            }
            catch (Exception exception1)
            {
                // Any failure here is logged and shown, and loading continues with whatever
                // dsIPManager holds by then.
                jalvoTra.Logger.Log.Error(exception1, exception1.Message);
                jalvoTra.Helper.ShowException(exception1);
            }
            if (dsIPManager == null)
            {
                return;
            }

            PhoneTypes = "";
            // The lower-case name still finds "PhoneTypes", because DataTableCollection lookup
            // falls back to a case-insensitive match.
            DataRowCollection drPhoneTypes = dsIPManager.Tables["phonetypes"].Rows;

            // Builds a comma list with no trailing comma; rows "SIP" and "IAX" give "SIP,IAX", and
            // an empty table leaves "".
            for (int i = 0, loopTo = drPhoneTypes.Count - 1; i <= loopTo; i++)
            {
                PhoneTypes = Conversions.ToString(PhoneTypes + drPhoneTypes[i]["PhoneType"]?.ToString());

                if (i < drPhoneTypes.Count - 1)
                {
                    PhoneTypes += ",";
                }
            }
            // Layout starts 25 pixels in from the top and left; a combo change uses 10 instead.
            treeMaxTop = 25;
            treeMaxLeft = 25;
            try
            {
                MakeComponents(refreshType);
            }
            catch (Exception exception2)
            {
                // Layout errors are only logged, not shown, so the combos below are still filled.
                jalvoTra.Logger.Log.Error(exception2, exception2.Message);
            }

            FillDataInDDICombo(rCmbDDI, "DDI", "DDI", "DDI");
            FillDataInDDICombo(cmbCompanyLocation, "CompanyLocations", "ID", "Location");

            ReadOnlyAccessControl.MenuItemEnabledChanged(pnlUnused.Controls);

            // The handlers are reattached before the saved selections are restored, so a restored
            // selection goes through Combo_SelectedIndexChanged.
            rCmbDDI.SelectedIndexChanged += Combo_SelectedIndexChanged;
            cmbCompanyLocation.SelectedIndexChanged += Combo_SelectedIndexChanged;

            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(cmbDDIIndex, -1, false)))
            {

                rCmbDDI.SelectedIndex = (global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(cmbDDIIndex));
            }
            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(cmbCompanyLocationIndex, -1, false)))
            {
                cmbCompanyLocation.SelectedIndex = (global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(cmbCompanyLocationIndex));
            }
        }

        /// <summary>
        /// Adds one "Inbound Links" item to the component's context menu and creates the menu if it
        /// has none. Items are matched by translated text, so repeated calls add no duplicate. The
        /// item's Tag carries the component for Event_InboundLinks.
        /// </summary>
        private void AddInboundLinksMenuItemPbx(PBXComponentNAS Uctl)
        {
            if (Uctl is null)
                return;

            bool isExist = false;

            if (Uctl.CntxMenu != null)
            {
                foreach (MenuItem item in Uctl.CntxMenu.MenuItems)
                {
                    if ((item.Text ?? "") == (Tr("Inbound Links") ?? ""))
                    {
                        isExist = true;
                    }
                }
            }
            else
            {
                Uctl.CntxMenu = new ContextMenu();
            }

            if (!isExist)
            {
                MenuItem mnu = new MenuItem(Tr("Inbound Links"), Event_InboundLinks) { Tag = Uctl };
                Uctl.CntxMenu.MenuItems.Add(mnu);
            }

        }


        /// <summary>
        /// Lists every source that points at the clicked component's extension and shows them in a
        /// dialog. A component counts if its DUALtag points to the same extension, or if any of its
        /// buttons has a Tag pointing to it or an AccessibleDescription equal to it. DDI rows for
        /// the extension are added last.
        /// </summary>
        internal void Event_InboundLinks(object sender, EventArgs e)
        {
            var meUctl = (PBXComponentNAS)((MenuItem)sender).Tag;

            var form = new FrmInboundLinks()
            { Text = meUctl.Type + " " + meUctl.Extension };
            if (!(CreatedPbxControls is null))
            {
                for (int k = 0, loopTo = CreatedPbxControls.Count - 1; k <= loopTo; k++)
                {
                    if (CreatedPbxControls[k].DUALtag != null
                        && Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(((PBXComponentNAS)CreatedPbxControls[k].DUALtag).Extension, meUctl.Extension, false)))
                    {
                        var inboundLink = new InboundLink() { Extension = CreatedPbxControls[k].Extension, Type = Tr(CreatedPbxControls[k].Type) };
                        form.InboundLinks.Add(inboundLink);
                    }
                    if (CreatedPbxControls[k].Buttons != null)
                    {
                        for (int i = 0, loopTo1 = CreatedPbxControls[k].Buttons.Count - 1; i <= loopTo1; i++)
                        {
                            // Each matching button adds its own entry, so one component with two
                            // matching buttons appears twice.
                            if ((CreatedPbxControls[k].Buttons[i].Tag != null
                                && Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(((PBXComponentNAS)CreatedPbxControls[k].Buttons[i].Tag).Extension, meUctl.Extension, false)))
                                || ((CreatedPbxControls[k].Buttons[i].AccessibleDescription ?? "") == (meUctl.Extension ?? "")))

                            {
                                var item = CreatedPbxControls[k];
                                var inboundLink = new InboundLink() { Extension = item.Extension, Type = Tr(item.Type) };
                                form.InboundLinks.Add(inboundLink);
                            }
                        }
                    }
                }
            }


            // Takes the DDI rows routed to this extension, compared as strings.
            var dataDDITable = dsIPManager.Tables["DDI"].AsEnumerable().Where(x => x.Field<string>("Extension") == meUctl.Extension);

            foreach (var ddi in dataDDITable)
            {
                // A DDI that already exists as a component on the board is skipped here.
                if (CreatedPbxControls.Any(x => x.Extension == ddi["DDI"].ToString()))
                {
                    continue;
                }
                var inboundLink = new InboundLink() { Extension = ddi["DDI"].ToString(), Type = Tr("DDI") };
                form.InboundLinks.Add(inboundLink);

            }

            // Sorting by translated type, descending, groups entries of the same type together;
            // for example, "Queues" comes before "DDI".
            form.InboundLinks = form.InboundLinks.OrderByDescending(x => x.Type).ToList();
            form.ShowDialog();


        }

        /// <summary>
        /// Places a call that plays the component's selected sound file, identified by its SubID.
        /// </summary>
        internal void Event_CallSpeak(object sender, System.EventArgs e)
        {
            var meUctl = (PBXComponentNAS)((MenuItem)sender).Tag;
            jalvoTra.Helper.CallSpeak(meUctl.Extension, meUctl.SelectedSoundFile.SubID);
        }
        /// <summary>
        /// Copies the number that plays the selected sound file to the clipboard instead of calling
        /// it.
        /// </summary>
        internal void Event_CopyCallSpeak(object sender, System.EventArgs e)
        {
            var meUctl = (PBXComponentNAS)((MenuItem)sender).Tag;
            var speackNum = jalvoTra.Helper.GetSpeakNumber(meUctl.Extension, meUctl.SelectedSoundFile.SubID);
            Clipboard.SetText(speackNum);
        }

        /// <summary>
        /// Handles both combos; any sender other than rCmbDDI is treated as the location combo.
        /// Re-selecting the stored index does nothing. Otherwise the board is cleared and rebuilt
        /// by MakeComponents. Scrolling and the layout origin are reset only for a real entry,
        /// because index 0 is the blank row that FillDataInDDICombo inserts.
        /// </summary>
        private void Combo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var combo = (RadDropDownListElement)sender;
            if (combo == rCmbDDI)
            {
                if (cmbDDIIndex == combo.SelectedIndex) return;
                cmbDDIIndex = combo.SelectedIndex;
            }
            else
            {
                if (cmbCompanyLocationIndex == combo.SelectedIndex) return;
                cmbCompanyLocationIndex = combo.SelectedIndex;
            }
            CreatedPbxControls.Clear();
            if (combo.SelectedIndex > 0)
            {
                treeMaxTop = 10;
                treeMaxLeft = 10;
                VScrl.Minimum = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(0);
                VScrl.Value = 0;
                VscrlVal = 0;
                HScrl.Value = 0;
                HscrlVal = 0;
            }
            MakeComponents();
            tmr.Start();
        }

        /// <summary>
        /// Binds a combo to a dataset table after inserting an empty row at position 0, so index 0
        /// stands for no selection. Calling it twice on the same table inserts a second blank row.
        /// </summary>
        public void FillDataInDDICombo(RadDropDownListElement Combo, string TableName, string ValueColumnName, string TextColumnName)
        {
            try
            {
                var table = dsIPManager.Tables[TableName];
                table.Rows.InsertAt(table.NewRow(), 0);
                Combo.DisplayMember = TextColumnName;
                Combo.ValueMember = ValueColumnName;
                Combo.DataSource = table;
                // Sorting is turned off so the inserted blank row stays first.
                Combo.SortStyle = global::Telerik.WinControls.Enumerations.SortStyle.None;
            }
            catch (Exception ex)
            {
                jalvoTra.Logger.Log.Error(ex, ex.Message);
                jalvoTra.Helper.ShowException(ex);
            }
            // Runs even if binding failed, so the combo is always reset to its first entry.
            Combo.SelectedIndex = 0;
        }

        internal string Tr(string strToStranslate)
        {
            return Translations.Translation.GetTranslation(strToStranslate);
        }

        /// <summary>
        /// Admin is checked first, so a user holding both functions is reported as "Admin".
        /// </summary>
        internal string RoleUser()
        {
            if (jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.ADMIN_VirtualPBX))
                return "Admin";

            if (jalvoTra.Helper.ValidateEmployeeFunction(jalvoTra.EmployeeFunctions.ADMIN_PBX_Dealer))
                return "Dealers";

            return "User";
        }

        /// <summary>
        /// For a queue component whose PropertList holds the extension, splits that DDI out into
        /// its own control. The entry is removed from PropertList and from the MultiDDI combo, and
        /// the combo is reset to index 0. When isLinkUctl is true, the new control is recorded in
        /// lstMultiDDIGetOnlyOne. In every other case, including a null uctl, the argument is
        /// returned unchanged.
        /// </summary>
        private object MultiDDIGetOnlyOne(PBXComponentNAS uctl, string extension, bool isLinkUctl)
        {
            if (uctl != null && uctl.ComponentType == ComponentType.PBXQueues)
            {
                if (uctl is PBXComponentNAS)
                {
                    PBXComponentNAS rePbxComponentNAS = null;
                    if (uctl.PropertList.ContainsKey(extension))
                    {
                        rePbxComponentNAS = CreateDDIcontrolPbx(uctl.PropertList[extension]);
                        uctl.PropertList.Remove(extension);
                        var combo = uctl.MultiDDI.ComboBox;
                        var removeItem = combo.Items.Where((RadListDataItem p) => (p.Text ?? "") == (extension ?? "")).Select((RadListDataItem p) => p);
                        if (removeItem.Count() > 0)
                        {
                            combo.Items.Remove(removeItem.ElementAtOrDefault(0));
                            combo.SelectedIndex = 0;
                        }
                        GroupDDI_ItemRemoved(uctl);
                        if (isLinkUctl)
                        {
                            lstMultiDDIGetOnlyOne.Add(rePbxComponentNAS, null);
                        }
                        return rePbxComponentNAS;
                    }
                }
            }
            return uctl;
        }

        /// <summary>
        /// Flows unused components left to right in pnlUnused and wraps to a new row once the left
        /// edge passes the panel width minus 91. For example, with a 300-pixel panel and 90-pixel
        /// components, lefts run 5, 100, 195, and the next one (290 &gt; 209) wraps. Each new row
        /// starts 5 pixels below the tallest bottom seen so far.
        /// </summary>
        internal void ReArrangeUnUsedPanel()
        {
            UnUsedMaxWidth = 95;
            UnUsedMaxHeight = 50;
            int treeTop = 5;
            int treeLeft = 5;

            if (CreatedUnusedPbxControls != null)
            {
                for (int j = 0, loopTo = CreatedUnusedPbxControls.Count - 1; j <= loopTo; j++)
                {
                    if (treeTop + CreatedUnusedPbxControls[j].Height > UnUsedMaxHeight)
                        UnUsedMaxHeight = treeTop + CreatedUnusedPbxControls[j].Height;
                    if (treeLeft > pnlUnused.Width - 91)
                    {
                        treeLeft = 5;
                        treeTop = UnUsedMaxHeight + 5;
                    }
                    CreatedUnusedPbxControls[j].Location.X = treeLeft;
                    CreatedUnusedPbxControls[j].Location.Y = treeTop;
                    int index = 1;
                    foreach (var btn in CreatedUnusedPbxControls[j].Buttons.Where(p => p.IsVisible))
                    {
                        btn.Location.X = CreatedUnusedPbxControls[j].Location.X + 2;
                        // Visible buttons stack below the component; with a button size of 20,
                        // they land 40, 60, 80… pixels below its top.
                        btn.Location.Y = CreatedUnusedPbxControls[j].Location.Y + (defaultbuttonsize * index) + defaultbuttonsize;
                        index += 1;
                    }
                    SetComponentHeight(CreatedUnusedPbxControls[j]);
                    treeLeft = treeLeft + CreatedUnusedPbxControls[j].Width + 5;
                }
            }

            // The scroll area uses a fixed width of 95 and adds 100 pixels of spare height.
            pnlUnusedCapsule.AutoScrollMinSize = new System.Drawing.Size(UnUsedMaxWidth, UnUsedMaxHeight + 100);

            pnlUnused.Invalidate();
        }

        /// <summary>
        /// Recomputes heights for queue components on both the board and the unused panel, since
        /// their height depends on their content.
        /// </summary>
        internal void QueuesArrange()
        {
            var obj = CreatedPbxControls.Where(p => p.Type == "Queues");
            foreach (var item in obj)
                SetComponentHeight(item);
            var obj2 = CreatedUnusedPbxControls.Where(p => p.Type == "Queues");
            foreach (var item in obj2)
                SetComponentHeight(item);
        }


        /// <summary>
        /// Keeps one control per extension on the board, treating null and empty extensions as
        /// equal. For example, A(100), B(200), C(100) yields B, A: the first instance found is kept
        /// and moved to the end. An unused control is also dropped when a board control has the
        /// same extension, but only the first such match is removed.
        /// </summary>
        internal void RemoveRepeatedControls()
        {
            var removeList = new List<PBXComponentNAS>();

            if (CreatedPbxControls != null)
            {

                foreach (var item in CreatedPbxControls)
                {
                    if (CreatedPbxControls.Any(c => (c.Extension ?? "") == (item.Extension ?? "") && c != item))
                    {
                        // فقط اگر هنوز به removeList اضافه نشده باشد
                        if (!removeList.Any(c => (c.Extension ?? "") == (item.Extension ?? "")))
                        {
                            removeList.Add(item);
                        }
                    }

                    var itemUnused = CreatedUnusedPbxControls
                        .FirstOrDefault(p => (p.Extension ?? "") == (item.Extension ?? ""));
                    if (itemUnused != null)
                    {
                        CreatedUnusedPbxControls.Remove(itemUnused);
                    }
                }
            }

            // حذف آیتم‌های تکراری از CreatedPbxControls
            if (removeList.Count > 0)
            {
                foreach (var itm in removeList)
                {
                    CreatedPbxControls.RemoveAll(p => (p.Extension ?? "") == (itm.Extension ?? ""));
                    CreatedPbxControls.Add(itm);
                }
            }

            // پاکسازی موقت removeList برای بررسی تکراری‌های دیگر
            removeList.Clear();

            // بررسی تکراری بودن آیتم‌ها در CreatedUnusedPbxControls
            foreach (var item in CreatedUnusedPbxControls)
            {
                // Counts other unused controls with the same extension; each duplicate is removed
                // by reference and appended again.
                var itemCount = CreatedUnusedPbxControls
                    .Where(p => (p.Extension ?? "") == (item.Extension ?? "") && p != item)
                    .ToList().Count;

                if (itemCount > 0)
                {
                    removeList.Add(item);
                }
            }

            // حذف آیتم‌های تکراری از CreatedUnusedPbxControls
            if (removeList.Count > 0)
            {
                foreach (var itm in removeList)
                {
                    CreatedUnusedPbxControls.RemoveAll(p => p == itm);
                    CreatedUnusedPbxControls.Add(itm);
                }
            }
        }



        /// <summary>
        /// Moves every board component with a null Tag, an empty description and no hasTags to the
        /// unused panel: it is reparented, flagged IsUnUsed, resized and laid out. Candidates are
        /// collected before anything is moved. Afterwards every control in the unused list leaves
        /// CreatedPbxControls, and speed dials are removed from the unused list. It always returns
        /// true.
        /// </summary>
        internal bool RemoveUnusedComponents()
        {
            var removeList = new Collection();
            if (CreatedPbxControls != null)
            {
                foreach (PBXComponentNAS item in CreatedPbxControls)
                {
                    if (item.Tag is null && string.IsNullOrEmpty(item.lblDescription) && !hasTags(item))
                        removeList.Add(item, null, null, null);
                }
            }
            foreach (PBXComponentNAS mu in removeList)
            {
                var u = mu;
                u.Parent = pnlUnused;
                u.IsUnUsed = true;
                SetComponentHeight(u);
                CreatedUnusedPbxControls.Add(u);
            }
            ReArrangeUnUsedPanel();

            foreach (PBXComponentNAS obj in CreatedUnusedPbxControls)
                CreatedPbxControls.Remove(obj);

            CreatedUnusedPbxControls.RemoveAll(m => m.Type == "SpeedDials");

            return true;
        }

        /// <summary>
        /// Rebuilds the board layout: nulls are dropped, tree flags and icons are reset, then
        /// pruning, de-duplication and queue sizing run before any placement.
        /// </summary>
        internal void MakePbxControlTree()
        {
            pbxTreeMade = false;
            int treeLeft = 25;

            treeMaxTop = 25;
            treeMaxLeft = 25;

            CreatedPbxControls.RemoveAll(p => p == null);

            foreach (PBXComponentNAS co in CreatedPbxControls)
            {
                var c = co;
                co.IsTreeComplate = false;
                SetIconVisible(ref c);
            }
            RemoveUnusedComponents();
            RemoveRepeatedControls();
            QueuesArrange();

            // Components with a null Tag are the roots, stacked down the left edge at x = 25.
            var allNotChilds = CreatedPbxControls.Where(p => p.Tag is null).ToList();

            if (allNotChilds != null)
            {
                for (int i = 0, loopTo = allNotChilds.Count - 1; i <= loopTo; i++)
                {
                    // The first root gets no gap. Later roots get 45 pixels when the previous root
                    // had child controls and 15 otherwise.
                    if (allNotChilds.First() != allNotChilds[i])
                    {
                        if (BeforeCompIsDDI)
                            treeMaxTop = treeMaxTop + 45;
                        else
                            treeMaxTop = treeMaxTop + 15;
                    }
                    allNotChilds[i].Location.X = treeLeft;
                    allNotChilds[i].Location.Y = treeMaxTop;
                    allNotChilds[i].IsTreeComplate = true;

                    if (allNotChilds[i].lblDescriptionTag != null)
                    {
                        // Linked components go one column to the right of the root, starting at
                        // the current top.
                        SetTreeLocations(((PBXComponentNAS)allNotChilds[i].lblDescriptionTag), allNotChilds[i].Location.X + allNotChilds[i].Width, treeMaxTop);
                    }
                    if (allNotChilds[i].DUALtag != null)
                    {
                        SetTreeLocations(((PBXComponentNAS)allNotChilds[i].DUALtag), allNotChilds[i].Location.X + allNotChilds[i].Width, treeMaxTop);
                    }

                    int BtnsIndex = 1;
                    foreach (var b in allNotChilds[i].Buttons)
                    {
                        b.Location.X = allNotChilds[i].Location.X;
                        // Buttons stack under the root at size + index × 17; with a size of 20 and
                        // the root at 25, they sit at 62, 79, 96…
                        b.Location.Y = allNotChilds[i].Location.Y + (defaultbuttonsize + BtnsIndex * 17);
                        BtnsIndex += 1;
                        if (b.Tag != null)
                        {
                            // A button target that is already placed is not moved again, so shared
                            // targets keep their first position.
                            if (!((PBXComponentNAS)b.Tag).IsTreeComplate)
                                SetTreeLocations(((PBXComponentNAS)b.Tag), allNotChilds[i].Location.X + allNotChilds[i].Width, treeMaxTop);
                        }
                    }

                    // Moves the cursor down to the root's bottom edge when that edge lies lower.
                    if (allNotChilds[i].Location.Y + allNotChilds[i].Height > treeMaxTop)
                        treeMaxTop = allNotChilds[i].Location.Y + allNotChilds[i].Height;
                    if (allNotChilds[i].Controls.Count > 0)
                        BeforeCompIsDDI = true;
                    else
                        BeforeCompIsDDI = false;
                }
            }

            // Components not reached from any root are placed by ReTreeForNotInTreeItems.
            var allForTree = CreatedPbxControls.Where(p => p.IsTreeComplate == false).ToList();
            if (allForTree.Count > 0)
            {
                ReTreeForNotInTreeItems(allForTree, treeLeft, treeMaxTop);
            }

            // The layout width is never less than the panel, so the horizontal scrollbar range
            // covers at least the visible area.
            if (treeMaxLeft < activePanel.Width)
                treeMaxLeft = activePanel.Width;

            InitScrollBars();
            activePanel.Invalidate();
            pbxTreeMade = true;
        }

        /// <summary>
        /// Before the first tree is built there are no layout bounds, so resizing only recomputes
        /// the scrollbars after that.
        /// </summary>
        private void ActivePanel_SizeChanged(object sender, EventArgs e)
        {
            if (!pbxTreeMade)
                return;
            InitScrollBars();

        }

        /// <summary>
        /// Places the unplaced component with the most buttons (the first one wins ties) 15 pixels
        /// below the cursor, lays out what it links to, and then recurses on whatever is still
        /// unplaced. Each call marks at least that component as placed, so the recursion ends. The
        /// caller must pass a non-empty list, because First() throws otherwise. It always returns
        /// false.
        /// </summary>
        public bool ReTreeForNotInTreeItems(List<PBXComponentNAS> NotTreeItems, int LocLeft, int treeSumTop)
        {
            PBXComponentNAS bestComp = NotTreeItems.First();

            foreach (PBXComponentNAS itemTopComp in NotTreeItems)
            {
                if (itemTopComp.Buttons.Count > bestComp.Buttons.Count)
                {
                    bestComp = itemTopComp;
                }
            }

            treeMaxTop = treeMaxTop + 15;
            bestComp.Location.X = LocLeft;
            bestComp.Location.Y = treeMaxTop;
            bestComp.IsTreeComplate = true;

            if (bestComp.lblDescriptionTag != null)
            {
                SetTreeLocations(((PBXComponentNAS)bestComp.lblDescriptionTag), bestComp.Location.X + bestComp.Width, treeMaxTop);
            }
            if (bestComp.DUALtag != null)
            {
                SetTreeLocations(((PBXComponentNAS)bestComp.DUALtag), bestComp.Location.X + bestComp.Width, treeMaxTop);
            }
            int BtnsIndex = 1;
            foreach (var b in bestComp.Buttons)
            {
                b.Location.X = bestComp.Location.X;
                b.Location.Y = bestComp.Location.Y + (defaultbuttonsize + BtnsIndex * 17);
                BtnsIndex += 1;
                if (b.Tag != null)
                {
                    // Unlike the root pass, button targets are placed again even when already
                    // positioned.
                    SetTreeLocations(((PBXComponentNAS)b.Tag), bestComp.Location.X + bestComp.Width, treeMaxTop);
                }
            }
            // The new cursor is based on treeSumTop rather than the component's own top. For
            // example, with treeSumTop = 100, the component sits at 115; a height of 60 gives 100
            // + 60 + 15 = 175.
            if (bestComp.Location.Y + bestComp.Height > treeMaxTop)
                treeMaxTop = treeSumTop + bestComp.Height + 15;

            if (NotTreeItems.Where(p => p.IsTreeComplate == false).Count() > 0)
            {
                ReTreeForNotInTreeItems(NotTreeItems.Where(p => p.IsTreeComplate == false).ToList(), LocLeft, treeMaxTop);
            }

            return false;
        }


        /// <summary>
        /// Shows the component's icon when at least one button is hidden. Despite its name,
        /// notVisibleButtons counts visible buttons; for example, 3 buttons with 2 visible set
        /// IconVisible to true. A component with no buttons keeps its current value.
        /// </summary>
        internal void SetIconVisible(ref PBXComponentNAS component)
        {
            int nButtons = component.Buttons.Count;
            if (nButtons > 0)
            {
                int notVisibleButtons = component.Buttons.Where(p => p.IsVisible).ToList().Count;
                if (notVisibleButtons < nButtons)
                {
                    component.IconVisible = true;
                }
                else
                {
                    component.IconVisible = false;
                }

            }

        }


    }
}
