/*
 * Lays out and wires up the PBX diagram: component controls are built from DataSets, their buttons
 * are linked to target controls by extension, and the linked trees are positioned and scrolled.
 * makeDataset produces the table shape that CreatePbxComponent and CreatePbxButtons read. Each
 * button keeps its target extension in AccessibleDescription, which linkUctl resolves through
 * findExtension, falling back to external phone controls on the incoming panel. findExtension may
 * record isolated MultiDDI entries in lstMultiDDIGetOnlyOne, which linkUctl links and then clears.
 * SetTreeLocations grows treeMaxTop and treeMaxLeft, which InitScrollBars reads to decide scroll
 * bar visibility.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Serilog;
using ThreadSafeHandler;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using jalvoTra;

namespace VirtualPBXNew
{
    // Master behavior of all virtual PBX's
    public abstract partial class VpbxStart : mdiChild
    {
        /// <summary>
        /// Sizes both scroll bars from the bottom-right extent of every created control and shows
        /// each bar only when the tree layout is wider or taller than the form.
        /// </summary>
        internal void InitScrollBars()
        {
            // Both extents stay 0 when CreatedPbxControls is null, so the maximums are then
            // derived from an empty diagram.
            var maxX = 0;
            var maxY = 0;
            if (CreatedPbxControls != null)
            {
                // Init Scroll Bars
                var loopTo = CreatedPbxControls.Count - 1;
                for (int i = 0; i <= loopTo; i++)
                {
                    if (CreatedPbxControls[i].Location.Y + CreatedPbxControls[i].Height > maxY)
                        maxY = CreatedPbxControls[i].Location.Y + CreatedPbxControls[i].Height;
                    if (CreatedPbxControls[i].Location.X + CreatedPbxControls[i].Width > maxX)
                        maxX = CreatedPbxControls[i].Location.X + CreatedPbxControls[i].Width;
                }
            }

            VScrl.Minimum = 0;
            VScrl.SmallChange = 10;
            VScrl.LargeChange = 100;
            // Leaves a 100 pixel margin; a control ending at Y=500 on a form 450 high gives
            // Maximum 500 - 350 = 150.
            VScrl.Maximum = maxY - (Height - 100);
            HScrl.Minimum = 0;
            HScrl.SmallChange = 60;
            // With maxX 900 and Width 700 the range is 900 - (700 - 250) = 450; when everything
            // fits, the raw extent is used instead.
            if (maxX > Width)
                HScrl.Maximum = maxX - (Width - 250);
            else
                HScrl.Maximum = maxX;
            HScrl.LargeChange = 120;
            // Visibility depends on the layout extents kept by SetTreeLocations, not on maxX or
            // maxY computed above.
            if (treeMaxTop > Height)
                VScrl.Visible = true;
            else
                VScrl.Visible = false;
            if (treeMaxLeft > Width)
                HScrl.Visible = true;
            else
                HScrl.Visible = false;
        }   // InitScrollBars

        #region --{ Ansluta och Lossa }--
        /// <summary>
        /// Recursively places a component and everything reachable from it, with children starting
        /// one column to the right of their parent. IsTreeComplate marks placed nodes, so the
        /// two-way Tag links between buttons and components cannot make the recursion loop or place
        /// a node twice.
        /// </summary>
        internal void SetTreeLocations(DLLUctlNew.PBXComponentNAS cmp, int left, int top)
        {
            if (cmp is not null)
            {
                if (!cmp.IsTreeComplate)
                {
                    // The 40 pixel indent is applied to every level, so each child column sits 40
                    // pixels further right than its parent's right edge.
                    cmp.Location.X = left + 40;
                    cmp.Location.Y = top;
                    // Resetting the running bottom to this node's top makes its first child line
                    // up with it on the same row.
                    treeMaxTop = top;
                    cmp.IsTreeComplate = true;
                    if (cmp.ComponentType == DLLUctlNew.ComponentType.MultiDDIUserControl)
                        cmp.Height += 30;
                    if (left + cmp.Width > treeMaxLeft)
                        treeMaxLeft = left + cmp.Width + 25;
                    // lblDescriptionTag and DUALtag are followed as extra child links and placed
                    // before the buttons' targets.
                    if (cmp.lblDescriptionTag is not null)
                    {
                        var ininc = (DLLUctlNew.PBXComponentNAS)cmp.lblDescriptionTag;
                        if (!ininc.IsTreeComplate)
                            SetTreeLocations((DLLUctlNew.PBXComponentNAS)cmp.lblDescriptionTag, cmp.Location.X + cmp.Width, treeMaxTop);
                    }
                    if (cmp.DUALtag is not null)
                    {
                        var inOut = (DLLUctlNew.PBXComponentNAS)cmp.DUALtag;
                        if (!inOut.IsTreeComplate)
                            SetTreeLocations((DLLUctlNew.PBXComponentNAS)cmp.DUALtag, cmp.Location.X + cmp.Width, treeMaxTop);
                    }
                    // Each button's target is stacked below the previous sibling, because
                    // treeMaxTop has grown by the time the next call starts.
                    ThreadSafeList<DLLUctlNew.PBXButtonNAS> buttons = cmp.Buttons;
                    if (buttons is not null && buttons.Count > 0)
                    {
                        foreach (var but in buttons)
                        {
                            if (but.Tag is not null)
                            {
                                var cmp2 = (DLLUctlNew.PBXComponentNAS)but.Tag;
                                if (!cmp2.IsTreeComplate)
                                    SetTreeLocations(cmp2, cmp.Location.X + cmp.Width, treeMaxTop);
                            }
                        }
                    }
                    // After all children, the running bottom is at least this node's bottom plus a
                    // 15 pixel gap, so the next sibling subtree starts below it.
                    if (top + cmp.Height > treeMaxTop)
                        treeMaxTop = top + cmp.Height + 15;
                }
            }
        }   // SetTreeLocations

        /// <summary>
        /// Resolves each button's extension to a target control and links the two both ways,
        /// button.Tag to the control and control.Tag to the button. Buttons with no resolvable
        /// target are hidden and collected in newCtls for the caller.
        /// </summary>
        internal void linkUctlSetTag(DLLUctlNew.PBXComponentNAS MyUctl, Collection newCtls)
        {
            foreach (var but in MyUctl.Buttons)
            {
                if (but is not null)
                {
                    if (!string.IsNullOrEmpty(but.AccessibleDescription))
                    {
                        // Searches mobiles and also matches 8- or 5-digit mobile numbers; the
                        // found control is passed through MultiDDIGetOnlyOne together with the
                        // extension.
                        var PBXCmnp = (DLLUctlNew.PBXComponentNAS)MultiDDIGetOnlyOne(findExtension(but.AccessibleDescription, true, true), but.AccessibleDescription, true);
                        if (PBXCmnp is not null)
                        {
                            setToolTipPbx(MyUctl);
                            but.IsVisible = true;
                            but.Tag = PBXCmnp;
                            PBXCmnp.Tag = but;
                            // Any resolved link marks the owning control as used.
                            MyUctl.IsUnUsed = false;

                            // A target still parented to pnlUnused joins the created list once;
                            // the Contains check prevents duplicates.
                            if (PBXCmnp.Parent.Equals(pnlUnused) && !CreatedPbxControls.Contains(PBXCmnp))
                                CreatedPbxControls.Add(PBXCmnp);
                            // When the match came through a different field (such as the mobile
                            // number), the tooltip shows the target's own extension instead of the
                            // button's text.
                            if ((PBXCmnp.Extension ?? "") == (but.AccessibleDescription ?? ""))
                                but.ToolTipText = Tr(PBXCmnp.Type) + " " + but.AccessibleDescription;
                            else
                                but.ToolTipText = Tr(PBXCmnp.Type) + " " + PBXCmnp.Extension;
                        }
                        else
                        {
                            newCtls.Add(but);
                            but.IsVisible = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Links every created control, then every MultiDDI entry isolated during the lookups, then
        /// (on the incoming panel) creates external controls for what is left, and finally
        /// recomputes all heights.
        /// </summary>
        internal void linkUctl()
        {
            var newCtls = new Collection();
            DLLUctlNew.PBXComponentNAS MyUctl = null;

            // Adding New Extensions to created list
            var loopTo = CreatedPbxControls.Count - 1;
            for (int i = 0; i <= loopTo; i++)
            {
                MyUctl = CreatedPbxControls[i];
                linkUctlSetTag(MyUctl, newCtls);
                // The bound is re-read each pass, so controls appended to CreatedPbxControls while
                // linking are also linked before the loop ends.
                loopTo = CreatedPbxControls.Count - 1;
            }
            // Linkning MultiDDI
            var loopTo1 = lstMultiDDIGetOnlyOne.Count;
            // Entries are read by indexes 1 through Count inclusive; they were added by
            // findExtension when it isolated an entry out of a MultiDDI control.
            for (int i = 1; i <= loopTo1; i++)
            {
                MyUctl = (DLLUctlNew.PBXComponentNAS)lstMultiDDIGetOnlyOne[i];
                linkUctlSetTag(MyUctl, newCtls);
            }
            if (IsIncomingPanel)
            {
                // A second lookup uses the default flags (no 8- or 5-digit mobile matching), and
                // anything still unresolved gets a new external phone control, so every collected
                // button ends up visible and linked.
                foreach (DLLUctlNew.PBXButtonNAS but in newCtls)
                {
                    var PBXCmnp = (DLLUctlNew.PBXComponentNAS)MultiDDIGetOnlyOne(findExtension(but.AccessibleDescription), but.AccessibleDescription, true);
                    if (PBXCmnp is null)
                        PBXCmnp = CreateExternalPhoneControl(but.AccessibleDescription);
                    // Unlike linkUctlSetTag, no Contains check is done here before adding.
                    if (PBXCmnp.Parent.Equals(pnlUnused))
                        CreatedPbxControls.Add(PBXCmnp);
                    PBXCmnp.Tag = but;
                    but.Tag = PBXCmnp;
                    but.IsVisible = true;
                    if ((PBXCmnp.Extension ?? "") == (but.AccessibleDescription ?? ""))
                        but.ToolTipText = Tr(PBXCmnp.Type) + " " + but.AccessibleDescription;
                    else
                        but.ToolTipText = Tr(PBXCmnp.Type) + " " + PBXCmnp.Extension;
                }
            }
            if (CreatedPbxControls is not null)
            {
                var loopTo2 = CreatedPbxControls.Count - 1;
                for (int i = 0; i <= loopTo2; i++)
                    SetComponentHeight(CreatedPbxControls[i]);
            }
            // Cleared last, so the isolated MultiDDI entries are linked exactly once, in this
            // call.
            lstMultiDDIGetOnlyOne.Clear();
        }   // Ansluta
        /// <summary>
        /// Relinks the buttons of one control only, using plain findExtension lookups. Unresolved
        /// buttons keep their current visibility unless the incoming panel gives them external
        /// controls.
        /// </summary>
        internal void linkUctl(DLLUctlNew.PBXComponentNAS uctl)
        {
            if (uctl is null)
                return;
            var newCtls = new Collection();
            foreach (var but in uctl.Buttons)
            {
                if (!string.IsNullOrEmpty(but.AccessibleDescription))
                {
                    var uctlTmp = findExtension(but.AccessibleDescription);
                    if (uctlTmp is not null)
                    {
                        but.Tag = uctlTmp;
                        uctlTmp.Tag = but;
                        but.IsVisible = true;
                    }
                    else
                    {
                        // These buttons are not hidden here; outside the incoming panel they stay
                        // as they are.
                        newCtls.Add(but);
                    }
                }
            }
            if (IsIncomingPanel)
            {
                foreach (DLLUctlNew.PBXButtonNAS but in newCtls)
                {
                    var PBXCmnp = findExtension(but.AccessibleDescription);
                    if (PBXCmnp is null)
                        PBXCmnp = CreateExternalPhoneControl(but.AccessibleDescription);
                    PBXCmnp.Tag = but;
                    but.Tag = PBXCmnp;
                    but.IsVisible = true;
                }

                SetComponentHeight(uctl);
                var iCount = uctl.Buttons.Count;
                if (iCount > 0)
                {
                    // The icon flags a control that has at least one hidden button; for 3 buttons
                    // with 2 visible it is shown.
                    int visCount = uctl.Buttons.Where(p => p.IsVisible).ToList().Count;
                    if (visCount < iCount)
                        uctl.IconVisible = true;
                    else
                        uctl.IconVisible = false;
                }
            }
        }   // linkUctl

        // ----------{ Väljs vid Search av Extension(So Late) }----------

        public DLLUctlNew.PBXComponentNAS findInMultiDDIUctl(DLLUctlNew.PBXComponentNAS uctl, string ext)
        {
            // Returns the control itself only when it is a MultiDDI control whose property list
            // holds the extension as a key.
            if (uctl is not null && uctl.ComponentType == DLLUctlNew.ComponentType.MultiDDIUserControl && uctl.PropertList.ContainsKey(ext))
            {
                return uctl;
            }
            else
                return null;
        }

        /// <summary>
        /// Null and empty extensions compare equal, so a null argument matches a control whose
        /// Extension is null or empty.
        /// </summary>
        internal bool ExtensionIsCreated(string Extension)
        {
            var Result = false;
            var uctlFound = CreatedPbxControls.FirstOrDefault(m => (m.Extension ?? "") == (Extension ?? ""));
            if (uctlFound is not null)
                Result = true;
            return Result;
        }
        // ----------{ Väljs vid Search av Extension(So Late) }----------
        internal DLLUctlNew.PBXComponentNAS findExtension(string ext, bool searchinMobiles = true, bool searchbyMobileNumbers = false, bool IsSearchBox = false)
        {
            if (string.IsNullOrEmpty(ext))
                return null;
            // MultiDDI controls are excluded here so that a MultiDDI entry is resolved through the
            // isolate path below.
            var uctlfrmCreatedUctls = CreatedPbxControls.Where(m => ((m.Extension ?? "") == (ext ?? "") || (m.Mobile ?? "") == (ext ?? "")) && m.ComponentType != DLLUctlNew.ComponentType.MultiDDIUserControl).FirstOrDefault();
            // ---- Direkt Found in Created Control
            if (uctlfrmCreatedUctls is not null)
            {
                UpdateComponent(uctlfrmCreatedUctls, ext);
                return uctlfrmCreatedUctls;
            }
            var uctlfrmMultiDDI = CreatedPbxControls.Where(m => findInMultiDDIUctl(m, ext) is not null).FirstOrDefault();
            // ---- Found in MultiDDIUserControl under LcbTerminalOptions ComboBox
            if (uctlfrmMultiDDI is not null)
            {
                if (uctlfrmMultiDDI.ComponentType == DLLUctlNew.ComponentType.MultiDDIUserControl)
                {
                    // Selects the matching combo entry and clicks the isolate button; the
                    // extension is then searched again, expecting a control with that Extension in
                    // the created list.
                    var itemSelected = ((RadDropDownList)uctlfrmMultiDDI.MultiDDI.ComboBox).Items.FirstOrDefault(p => (p.Text ?? "") == (ext ?? ""));
                    if (itemSelected is not null)
                        ((RadDropDownList)uctlfrmMultiDDI.MultiDDI.ComboBox).SelectedItem = itemSelected;
                    ((RadButtonBase)uctlfrmMultiDDI.MultiDDI.ISoLateButton).PerformClick();
                    var uctlFrmComboBox = CreatedPbxControls.Where(p => (p.Extension ?? "") == (ext ?? ""));
                    if (uctlFrmComboBox.Count() > 0)
                    {
                        var MutliUctl = uctlFrmComboBox.First();
                        UpdateComponent(MutliUctl, ext);
                        // Records the isolated control so that linkUctl links its buttons later
                        // and then clears the list.
                        lstMultiDDIGetOnlyOne.Add(MutliUctl);
                        return MutliUctl;
                    }
                }
                else
                {
                    UpdateComponent(uctlfrmMultiDDI, ext);
                    return uctlfrmMultiDDI;
                }
            }
            // Only the first IP phone control in the list is examined, matching ext against the
            // Extension of each of its button rows in dsIPManager.
            var uctlfrmIP = CreatedPbxControls.Where(p => p.ComponentType == DLLUctlNew.ComponentType.IPPhoneUserControl).FirstOrDefault();
            if (uctlfrmIP is not null)
            {
                foreach (DataRow Branch in uctlfrmIP.PropertyDataset.Tables["Buttons"].Rows)
                {
                    var foundRows = dsIPManager.Tables[uctlfrmIP.Type].Select("ID = " + Branch["ID"]);
                    // Rows already marked Deleted are skipped so that a removed button no longer
                    // resolves.
                    if (foundRows.Count() > 0 && foundRows[0].RowState != DataRowState.Deleted && (foundRows[0]["Extension"].ToString() ?? "") == (ext ?? ""))
                    {
                        UpdateComponent(uctlfrmIP, ext);
                        return uctlfrmIP;
                    }
                }
            }
            // Only plain numbers qualify: 3 or 4 digits always (e.g. "1234"), 8 or 5 digits only
            // when searchbyMobileNumbers is set; the match is on the numeric Extension or a
            // case-insensitive Mobile value.
            if (!IsPhoneLine() && searchinMobiles && Information.IsNumeric(ext) && ((ext.Length == 4 || ext.Length == 3) || (searchbyMobileNumbers && (ext.Length == 8 || ext.Length == 5))))
            {
                var Dt = dsIPManager.Tables["MobileNumbers"].Rows.Cast<DataRow>().Where(m => Conversions.ToDouble(ext) == m.Field<int>("Extension") | (m["Mobile"].ToString().ToLower() ?? "") == (ext.ToLower() ?? "")).ToArray();
                if (Dt is not null && Dt.GetLength(0) > 0)
                {
                    var mobileUctl = CreateMobileNumbersControlPbx(Dt[0]);
                    UpdateComponent(mobileUctl, ext);
                    return mobileUctl;
                }
            }
            else if (IsPhoneLine() && IsSearchBox == true)
            {
                // HasChanges is saved before creating the control and restored afterwards, so a
                // lookup does not mark the diagram as changed.
                var HasChanges1 = HasChanges;
                var exRows = GetNextDataRow(ext);
                if (exRows is not null && exRows.Count() > 0)
                {
                    var nextUctl = CreateNextUctlPbx(exRows);
                    HasChanges = HasChanges1; // In Order to not invoke Adding Actions.
                    if (nextUctl is not null)
                    {
                        UpdateComponent(nextUctl, ext);
                        // A control created from a search shows all its buttons at once, and its
                        // height is recomputed to fit them.
                        foreach (DLLUctlNew.PBXButtonNAS btnNas in nextUctl.Buttons)
                            btnNas.IsVisible = true;
                        SetComponentHeight(nextUctl);
                        return nextUctl;
                    }
                }
            }
            if (IsSearchBox)
            {
                var foundUnusedComp = CreatedUnusedPbxControls.FirstOrDefault(m => findInMultiDDIUctl(m, ext) is not null || (m.Extension ?? "") == (ext ?? "") || (m.Mobile ?? "") == (ext ?? ""));
                if (foundUnusedComp is not null)
                {
                    // The unused control is moved to the created list only when no created control
                    // already has its extension; it is returned in either case.
                    var foundInUsed = CreatedPbxControls.Where(p => (p.Extension ?? "") == (foundUnusedComp.Extension ?? "")).FirstOrDefault();
                    if (foundInUsed is null)
                    {
                        CreatedPbxControls.Add(foundUnusedComp);
                        CreatedUnusedPbxControls.Remove(foundUnusedComp);
                    }
                    UpdateComponent(foundUnusedComp, ext);
                    return foundUnusedComp;
                }
            }
            return null;
        }
        // ---------{ searches Across Multiple DataTable Schemas For the row with the Extension given }----------
        public DataRow[] GetNextDataRow(object Extension)
        {
            foreach (DataTable dt in dsIPManager.Tables)
            {
                if (dt.Columns.Contains("Extension"))
                {
                    DataRow[] SearchList = null;
                    // SoundFiles is never searched even though it has an Extension column.
                    if (dt.TableName == "SoundFiles")
                        continue;
                    // The DDI table is matched on its DDI column, any other table on Extension,
                    // and only when the value is numeric; single quotes are doubled to keep the
                    // value a valid Select filter literal.
                    if (dt.TableName == "DDI")
                        SearchList = dt.Select("DDI = '" + Convert.ToString(Extension).Replace("'", "''") + "'");
                    else if (Information.IsNumeric(Extension))
                        SearchList = dt.Select("Extension = '" + Convert.ToString(Extension).Replace("'", "''") + "'");
                    if (SearchList is not null && SearchList.Count() > 0)
                        return SearchList;
                }
            }
            return null;
        }
        private bool IsPhoneLine()
        {
            // True when either the DDI or the company location combo has anything beyond its first
            // entry selected.
            return rCmbDDI.SelectedIndex > 0 || cmbCompanyLocation.SelectedIndex > 0;
        }

        /// <summary>
        /// Adds one button per current row of the Buttons table, stacked 17 pixels apart from Y 34
        /// (34, 51, 68 and so on).
        /// </summary>
        private void CreatePbxButtons(DLLUctlNew.PBXComponentNAS pbx)
        {
            var i = 32;
            var ds = pbx.PropertyDataset;
            foreach (DataRow Branch in ds.Tables["Buttons"].Rows)
            {
                if (Branch.RowState == DataRowState.Deleted)
                    continue;
                object lbl = null;
                object col = null;
                // Counts rows sharing this row's extension; when that equals the whole table for a
                // SIPExtensions or MobileNumbers control, a single button labelled with the
                // extension and named "BUD" is made and the loop stops after it.
                var DataRowCount = ds.Tables["Buttons"].Select("Extension = '" + Branch["Extension"] + "'").Count();
                if (DataRowCount == ds.Tables["Buttons"].Rows.Count && (pbx.Type == "SIPExtensions" || pbx.Type == "MobileNumbers")) // Att den bara finns en plån
                {
                    lbl = Branch["Extension"];
                    col = "BUD";
                }
                else
                {
                    lbl = Branch["Name"];
                    col = Branch["ColumnName"];
                }
                var but = new DLLUctlNew.PBXButtonNAS();

                // ---- Setting Values
                if (pbx.Type == "Dates" || pbx.Type == "OpeningHours" || pbx.Type == "Decisions" || pbx.Type == "ICR")
                {
                    // These button types also carry their MultiExtension and their source row in
                    // dsIPManager, looked up by ID in the table named after the control type.
                    but.MultiCompExtension = Conversions.ToString(Interaction.IIf(Branch["MultiExtension"] is DBNull, "", Branch["MultiExtension"]));
                    var tmprows = dsIPManager.Tables[pbx.Type].Select("ID = " + Branch["ID"]);
                    if (tmprows.Count() > 0)
                        but.Row = tmprows[0];
                }
                if (pbx.Type == "Dates")
                    but.IsDateButton = true;
                if (pbx.Type == "OpeningHours")
                    but.IsOpeningHoursButton = true;
                if (pbx.Type == "Decisions")
                    but.IsDecisionButton = true;
                if (pbx.Type == "ICR")
                    but.IsICRButton = true;
                // A missing or empty label becomes "Example", and a null extension becomes an
                // empty AccessibleDescription, which linkUctl skips.
                but.Text = Conversions.ToString(Interaction.IIf(lbl is DBNull || string.IsNullOrEmpty(Conversions.ToString(lbl)), "Example", lbl));
                but.Name = Conversions.ToString(col);
                but.AccessibleDescription = Conversions.ToString(Interaction.IIf(Branch["Extension"].Equals(DBNull.Value), "", Branch["Extension"]));
                // -------------------------------
                var loc = new Point(pbx.Location.X + 2, i + 2);
                but.Location = loc;
                but.BtnSize = new Size(91, defaultbuttonsize);
                but.BackColor = SystemColors.ButtonFace;
                but.ForeColor = SystemColors.ControlText;
                but.Parent = pbx;    // -- Must be shown before we fix this --
                if (!string.IsNullOrEmpty(but.AccessibleDescription))
                    TargetExtensionList.Add(but.AccessibleDescription);
                // Switch box texts split on "/": "X/Y" becomes Text "X" with leg "Y"; names listed
                // in OtherLegNames are left whole.
                if (pbx.Type == "SwitchBox" && !OtherLegNames.Contains(but.Text))
                {
                    var sbTxt = Strings.Split(but.Text, "/")[1];
                    but.IsSwitchBox = true;
                    but.SwitchBoxLeg = sbTxt;
                    but.Text = Strings.Split(but.Text, "/")[0];
                    but.SwitchBoxComment = Branch["Comment"].ToString();
                }
                pbx.Buttons.Add(but);
                i += 17;
                // Ends after the single "BUD" button described above.
                if (col.Equals("BUD"))
                    break;
            }
        }  // CreatePbxButtons
        /// <summary>
        /// Builds one component control from a DataSet shaped like makeDataset's, whose Properties
        /// table needs at least one row for Extension and Type. It registers the control, adds its
        /// buttons and menu, and advances the placement grid for the next control.
        /// </summary>
        internal DLLUctlNew.PBXComponentNAS CreatePbxComponent(DataSet ds)
        {
            var pbx = new DLLUctlNew.PBXComponentNAS() { PropertyDataset = ds, Width = 91, BackColor = Color.LightSteelBlue, Extension = Conversions.ToString(ds.Tables["Properties"].Rows[0]["Extension"]), Type = Conversions.ToString(ds.Tables["Properties"].Rows[0]["Type"]) };
            pbx.CaptionBackColor = ControlCaptionColorChange(pbx.Type).BackColor;
            pbx.CaptionForeColor = ControlCaptionColorChange(pbx.Type).ForColor;
            pbx.Location = new Point(XCoordinate, YCoordinate);
            pbx.Parent = activePanel;
            setToolTipPbx(pbx);
            // These types show only their translated type as caption; all others are prefixed with
            // their extension.
            if (pbx.Type == "DDI" | pbx.Type == "Voicemail" | pbx.Type == "MeetMe" | pbx.Type == "CallBack" | pbx.Type == "External" | pbx.Type == "LCR" | pbx.Type == "OpeningHours")
                pbx.Caption = Tr(Conversions.ToString(ds.Tables["Properties"].Rows[0]["Type"]));
            else
            {
                var Type = Tr(ds.Tables["Properties"].Rows[0]["Type"].ToString());
                pbx.Caption = pbx.Extension + " " + Type;
            }
            // ---- Label Properties-----
            pbx.LblWidth = 91;
            pbx.LblHeight = defaultbuttonsize;
            pbx.LblText = MakeLabel(ds);
            pbx.LblBackColor = Color.White;
            pbx.LblPoint = new Point(XCoordinate, YCoordinate + 17);
            // ---- Finaly Set The Locations ---
            if (pbx.Type == "DDI")
            {
                // DDI controls are inserted at insertIndex, which then moves forward, so DDIs stay
                // grouped ahead of later additions in creation order.
                CreatedPbxControls.Insert(insertIndex, pbx);
                insertIndex += 1;
            }
            else
                CreatedPbxControls.Add(pbx);
            // Buttons take their X from the location set above, before the control itself is moved
            // to the upper right corner.
            CreatePbxButtons(pbx);
            // --Visa Diagram De sista som läggs till hamna  upper right corner
            pbx.Location.X = activePanel.Width - 150;
            pbx.Location.Y = 10;
            // Every type except DDI, External and LCR gets a context menu with a CFWD item whose
            // Tag is the control.
            if (pbx.Type != "DDI")
            {
                if (pbx.Type != "External")
                {
                    if (pbx.Type != "LCR")
                    {
                        var contextMenu = new ContextMenu();
                        var cFwdMenu = new MenuItem(Tr("CFWD"), Event_CFWD) { Tag = pbx, Name = "CFWD", Checked = false, Visible = true };
                        contextMenu.MenuItems.Add(cFwdMenu);
                        pbx.CntxMenu = contextMenu;
                    }
                }
            }
            // Creating anything other than an External or MobileNumbers control, while not
            // isolating, marks the control as changed.
            if (pbx.Type != "External" && pbx.Type != "MobileNumbers" && !isISoLate)
                pbx.HasChanges = true;
            SoundfilesControl(pbx);
            activePanel.Invalidate();
            isCreate = false;
            AddInboundLinksMenuItemPbx(pbx);

            // Create Next Location
            XCoordinate = XCoordinate + 184;
            if (XCoordinate > activePanel.Width - 91)
            {
                XCoordinate = 0;
                YCoordinate += 165;
            }
            SetComponentHeight(pbx);
            return pbx;
        }   // createNextUctl
        /// <summary>
        /// Height counts only visible buttons: 37 + n * defaultbuttonsize + n, so 3 visible buttons
        /// give 40 + 3 * defaultbuttonsize, and an empty control is 35.
        /// </summary>
        public void SetComponentHeight(DLLUctlNew.PBXComponentNAS cmp)
        {
            var iCount = cmp.Buttons.Where(p => p.IsVisible).ToList().Count;
            cmp.Height = 37 + iCount * defaultbuttonsize + iCount;
            if (iCount == 0)
            {
                cmp.Height -= 2;
            }
        }
        /// <summary>
        /// Returns an empty DataSet with the Buttons, Properties and Parameters tables that
        /// CreatePbxComponent and CreatePbxButtons read by name; columns are untyped and no rows
        /// are added, so callers must fill Properties before creating a control.
        /// </summary>
        internal DataSet makeDataset()
        {
            var gg = new DataSet();

            var btn = new DataTable("Buttons");
            btn.Columns.Add("ID");
            btn.Columns.Add("Name");
            btn.Columns.Add("MultiExtension");
            btn.Columns.Add("Comment");
            btn.Columns.Add("ColumnName");
            btn.Columns.Add("Extension");
            gg.Tables.Add(btn);

            var propertiesTbl = new DataTable("Properties");
            propertiesTbl.Columns.Add("Type");
            propertiesTbl.Columns.Add("Extension");
            propertiesTbl.Columns.Add("Label");
            gg.Tables.Add(propertiesTbl);

            var ParametersTbl = new DataTable("Parameters");
            ParametersTbl.Columns.Add("ID");
            ParametersTbl.Columns.Add("Type");
            ParametersTbl.Columns.Add("Name");
            ParametersTbl.Columns.Add("Value");
            ParametersTbl.Columns.Add("Min");
            ParametersTbl.Columns.Add("Max");
            ParametersTbl.Columns.Add("Items");
            gg.Tables.Add(ParametersTbl);
            return gg;
        } // makeDataset
        #endregion
    }
}
