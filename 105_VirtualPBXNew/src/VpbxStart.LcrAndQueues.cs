/*
 * Turns an LCR component on the board into ordered rows of the LCR table in dsIPManager, and holds
 * the helpers that add rows, number extensions and hand out new row IDs when components are
 * created. It also switches the board to another company, shows or hides component context menus,
 * and keeps queue-member buttons and component labels in step with the pause, DND and registration
 * states held by asteriskEventHandler. Rows go straight into the shared dsIPManager tables, and
 * the queue lookups scan CreatedPbxControls, so both must be filled before these methods run. A
 * company change may save first, then reloads the board through StartProgram.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using AsteriskEventsHandler;
using Autofac;
using Communicator.Light.Client.Interfaces.WebSockets;
using Communicator.Services.DTO;
using jalvoTra;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VirtualPBXNew.My;
using Telerik.WinControls.UI;
using AsteriskService.Services.DTO.Events;
using Telerik.WinControls;
using VirtualPBXNew.Enums;

namespace VirtualPBXNew
{
    public abstract partial class VpbxStart : mdiChild
    {
        /// <summary>
        /// Rebuilds every LCR row for this component: old rows with its extension are removed, then
        /// one row per button that has a trunk in AccessibleDescription is added. Buttons are
        /// scanned in several passes, and the pass order decides the OrderBy priority.
        /// Custom-labelled buttons come first, then the ten DK Mobile patterns, then IRL Mobile and
        /// IRL Phone, DK Phone, International, *Number and last the catch-all "_X." for Other.
        /// Moving a pass changes which pattern is tried first.
        /// </summary>
        internal void saveLCRUctl(DLLUctlNew.PBXComponentNAS Uctl)
        {
            // Matching rows are collected first and deleted afterwards. Delete removes newly added
            // rows from the Rows collection, and doing that inside the foreach would break the
            // enumeration.
            Collection delRows = new Collection();
            foreach (DataRow row in dsIPManager.Tables["LCR"].Rows)
            {
                // Reading a field of a row already marked Deleted throws, so those rows are
                // skipped.
                if (row.RowState != DataRowState.Deleted)
                {
                    // The lookup uses the extension the component has before the renumbering
                    // below, so a component that still shows 0 removes the rows stored under 0.
                    if (Conversions.ToBoolean(RuntimeHelpers.GetObjectValue(Operators.ConditionalCompareObjectEqual(row["Extension"], Uctl.Extension, false))))
                    {
                        delRows.Add(row);
                    }
                }
            }

            foreach (DataRow row in delRows)
                row.Delete();

            // Running priority counter shared by all passes. Each added row takes the next number,
            // so the first row gets "00001", the second "00002", and so on.
            int orderBy = 0;


            // A placed component whose extension is still 0 gets the next free LCR extension
            // before any row is written, so all of its new rows carry that number.
            if ((Conversions.ToDouble(Uctl.Extension) == 0.0D & Uctl.Tag != null))
            {
                Uctl.Extension = FindNextExtension("LCR").ToString();
            }

            // A component without a Tag always writes its rows under extension "0".
            if(Uctl.Tag == null)
            {
                Uctl.Extension = 0.ToString();
            }

            // Pass 1: buttons whose label matches none of the seven translated standard labels are
            // custom routes. Each one gets the dial pattern "_" plus its label text. The labels
            // are compared after Tr, so they must match the translation for the current language.
            foreach (DLLUctlNew.PBXButtonNAS btn in Uctl.Buttons)
            {
                if (!string.IsNullOrEmpty(btn.AccessibleDescription))
                {
                    switch (btn.Text ?? "")

                    {

                        case var @case when @case == (Tr("DK Phone") ?? ""):
                        case var case1 when case1 == (Tr("IRL Mobile") ?? ""):
                        case var case2 when case2 == (Tr("IRL Phone") ?? ""):
                        case var case3 when case3 == (Tr("Other") ?? ""):
                        case var case4 when case4 == (Tr("DK Mobile") ?? ""):
                        case var case5 when case5 == (Tr("International") ?? ""):
                        case var case6 when case6 == (Tr("*Number") ?? ""):
                            {
                                break;
                            }

                        default:
                            {
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_" + btn.Text, btn.AccessibleDescription);
                                break;
                            }
                    }
                }
            }

            // Pass 2: the DK Mobile button expands into ten fixed Asterisk patterns. "_" starts a
            // pattern, [..] is one digit from the set and "." matches one or more further
            // characters. For example "_[3-6][01]." matches numbers beginning 30, 31, 40 and so on
            // up to 61. The last five repeat the first five behind the 0045 prefix.
            foreach (DLLUctlNew.PBXButtonNAS btn in Uctl.Buttons)
            {
                if (!string.IsNullOrEmpty(btn.AccessibleDescription))
                {
                    switch (btn.Text ?? "")
                    {
                        case var case7 when case7 == (Tr("DK Phone") ?? ""):
                        case var case8 when case8 == (Tr("IRL Mobile") ?? ""):
                        case var case9 when case9 == (Tr("IRL Phone") ?? ""):
                        case var case10 when case10 == (Tr("Other") ?? ""):
                            {
                                break;
                            }

                        case var case11 when case11 == (Tr("DK Mobile") ?? ""):
                            {
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_2.", btn.AccessibleDescription);
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_[3-6][01].", btn.AccessibleDescription);
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_[45]2.", btn.AccessibleDescription);
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_53.", btn.AccessibleDescription);
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_[78]1.", btn.AccessibleDescription);
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_00452.", btn.AccessibleDescription);
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_0045[3-6][01].", btn.AccessibleDescription);
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_0045[45]2.", btn.AccessibleDescription);
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_004553.", btn.AccessibleDescription);
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_0045[78]1.", btn.AccessibleDescription);
                                break;
                            }

                        case var case12 when case12 == (Tr("International") ?? ""):
                        case var case13 when case13 == (Tr("*Number") ?? ""):
                            {
                                break;
                            }
                    }
                }
            }

            // Pass 3: IRL Mobile and IRL Phone rows. In Asterisk patterns N is any digit 2-9, Z is
            // 1-9 and X is 0-9.
            foreach (DLLUctlNew.PBXButtonNAS btn in Uctl.Buttons)
            {
                if (!string.IsNullOrEmpty(btn.AccessibleDescription))
                {
                    switch (btn.Text ?? "")
                    {
                        case var case14 when case14 == (Tr("DK Phone") ?? ""):
                            {
                                break;
                            }

                        case var case15 when case15 == (Tr("IRL Mobile") ?? ""):
                            {
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_08[35-9].", btn.AccessibleDescription);
                                break;
                            }

                        case var case16 when case16 == (Tr("IRL Phone") ?? ""):
                            {
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_NZNN.", btn.AccessibleDescription);
                                break;
                            }

                        case var case17 when case17 == (Tr("Other") ?? ""):
                            {
                                break;
                            }

                        case var case18 when case18 == (Tr("DK Mobile") ?? ""):
                            {
                                break;
                            }

                        case var case19 when case19 == (Tr("International") ?? ""):
                            {
                                break;
                            }

                        case var case20 when case20 == (Tr("*Number") ?? ""):
                            {
                                break;
                            }
                    }
                }
            }

            // Pass 4: DK Phone gets a fixed-length pattern, Z followed by seven X. It matches
            // exactly eight digits and no longer numbers.
            foreach (DLLUctlNew.PBXButtonNAS btn in Uctl.Buttons)
            {
                if (!string.IsNullOrEmpty(btn.AccessibleDescription))
                {
                    switch (btn.Text ?? "")
                    {
                        case var case21 when case21 == (Tr("DK Phone") ?? ""):
                            {
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_ZXXXXXXX", btn.AccessibleDescription);
                                break;
                            }

                        case var case22 when case22 == (Tr("IRL Mobile") ?? ""):
                            {
                                break;
                            }

                        case var case23 when case23 == (Tr("IRL Phone") ?? ""):
                            {
                                break;
                            }

                        case var case24 when case24 == (Tr("Other") ?? ""):
                            {
                                break;
                            }

                        case var case25 when case25 == (Tr("DK Mobile") ?? ""):
                            {
                                break;
                            }

                        case var case26 when case26 == (Tr("International") ?? ""):
                            {
                                break;
                            }

                        case var case27 when case27 == (Tr("*Number") ?? ""):
                            {
                                break;
                            }
                    }
                }
            }

            // Pass 5: International matches anything that starts with 00.
            foreach (DLLUctlNew.PBXButtonNAS btn in Uctl.Buttons)
            {
                if (!string.IsNullOrEmpty(btn.AccessibleDescription))
                {
                    switch (btn.Text ?? "")
                    {
                        case var case28 when case28 == (Tr("DK Phone") ?? ""):
                            {
                                break;
                            }
                        case var case29 when case29 == (Tr("IRL Mobile") ?? ""):
                            {
                                break;
                            }
                        case var case30 when case30 == (Tr("IRL Phone") ?? ""):
                            {
                                break;
                            }
                        case var case31 when case31 == (Tr("Other") ?? ""):
                            {
                                break;
                            }
                        case var case32 when case32 == (Tr("DK Mobile") ?? ""):
                            {
                                break;
                            }
                        case var case33 when case33 == (Tr("International") ?? ""):
                            {
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_00.", btn.AccessibleDescription);
                                break;
                            }

                        case var case34 when case34 == (Tr("*Number") ?? ""):
                            {
                                break;
                            }
                    }
                }
            }

            // Pass 6: the *Number row is the only one that passes CutDigits, here 1.
            foreach (DLLUctlNew.PBXButtonNAS btn in Uctl.Buttons)
            {
                if (!string.IsNullOrEmpty(btn.AccessibleDescription))
                {
                    switch (btn.Text ?? "")
                    {
                        case var case35 when case35 == (Tr("DK Phone") ?? ""):
                            {
                                break;
                            }
                        case var case36 when case36 == (Tr("IRL Mobile") ?? ""):
                            {
                                break;
                            }
                        case var case37 when case37 == (Tr("IRL Phone") ?? ""):
                            {
                                break;
                            }
                        case var case38 when case38 == (Tr("Other") ?? ""):
                            {
                                break;
                            }
                        case var case39 when case39 == (Tr("DK Mobile") ?? ""):
                            {
                                break;
                            }
                        case var case40 when case40 == (Tr("International") ?? ""):
                            {
                                break;
                            }
                        case var case41 when case41 == (Tr("*Number") ?? ""):
                            {
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_*X.", btn.AccessibleDescription, 1);
                                break;
                            }
                    }
                }
            }

            // Pass 7: the Other button gives the broadest pattern, any digit string. It is written
            // last so it gets the highest OrderBy and is tried after every more specific route.
            foreach (DLLUctlNew.PBXButtonNAS btn in Uctl.Buttons)
            {
                if (!string.IsNullOrEmpty(btn.AccessibleDescription))
                {
                    switch (btn.Text ?? "")
                    {
                        case var case42 when case42 == (Tr("DK Phone") ?? ""):
                            {
                                break;
                            }
                        case var case43 when case43 == (Tr("IRL Mobile") ?? ""):
                            {
                                break;
                            }
                        case var case44 when case44 == (Tr("IRL Phone") ?? ""):
                            {
                                break;
                            }

                        case var case45 when case45 == (Tr("Other") ?? ""):
                            {
                                orderBy += 1;
                                MakeLCRrow(Uctl, GetorderBy(orderBy), "_X.", btn.AccessibleDescription);
                                break;
                            }

                        case var case46 when case46 == (Tr("DK Mobile") ?? ""):
                            {
                                break;
                            }
                        case var case47 when case47 == (Tr("International") ?? ""):
                            {
                                break;
                            }

                        case var case48 when case48 == (Tr("*Number") ?? ""):
                            {
                                break;
                            }
                    }
                }
            }
        }


        /// <summary>
        /// Zero-pads the counter so the OrderBy strings sort as text in numeric order. Examples: 7
        /// gives "00007", 42 gives "00042", 150 gives "00150". Values of 1000 and above get six or
        /// more characters.
        /// </summary>
        internal string GetorderBy(int orderBy)
        {
            switch (orderBy)
            {
                case var @case when @case < 10:
                    {
                        return "0000" + orderBy;
                    }

                case var case1 when case1 < 100:
                    {
                        return "000" + orderBy;
                    }

                default:
                    {
                        return "00" + orderBy;
                    }
            }
        }

        /// <summary>
        /// Builds one LCR row and adds it to the table at once. OrderBy is the extension followed
        /// by the padded counter, so extension "5" and counter "00003" give "500003". Company,
        /// extension and filter come from the arguments.
        /// </summary>
        internal void MakeLCRrow(DLLUctlNew.PBXComponentNAS Uctl, string OrderBy, string Filter, string Trunkname, object CutDigits = null)
        {
            var newRow = dsIPManager.Tables["LCR"].NewRow();
            newRow["Company"] = ActiveCompany;
            newRow["Extension"] = Uctl.Extension;
            newRow["OrderBy"] = Uctl.Extension + OrderBy;
            newRow["Filter"] = Filter;
            newRow["Trunkname"] = Trunkname;
            newRow["Cutdigits"] = CutDigits;

            // Each entry in the component's Parameters table is copied into the LCR column with
            // the same name, so every parameter name must exist as a column in that table. An
            // empty value is stored as DBNull, not as an empty string.
            foreach (DataRow pRow in Uctl.PropertyDataset.Tables["Parameters"].Rows)
            {
                if (string.IsNullOrEmpty(pRow["Value"].ToString()))
                {
                    newRow[pRow["Name"].ToString()] = DBNull.Value;
                }
                else
                {
                    newRow[pRow["Name"].ToString()] = pRow["Value"];
                }
            }

            dsIPManager.Tables["LCR"].Rows.Add(newRow);

        }

        
        /// <summary>
        /// Delegates to Helper.GetNextExtension, using the rows that dsIPManager currently holds
        /// for the named table.
        /// </summary>
        internal int FindNextExtension(string tableName)
        {
            return Helper.GetNextExtension(tableName, dsIPManager.Tables[tableName]);
        }

        /// <summary>
        /// Switch boxes are numbered from the components on the board, not from a table. With none
        /// placed, the start number comes from program 1436's ExtensionStartNo, or 3900 when that
        /// is missing. Otherwise the result is the highest extension plus one, so "3900" and "3902"
        /// give 3903. int.Parse requires every switch-box extension to be numeric.
        /// </summary>
        internal int FindNextSwithBoxExtension()
        {
            List<DLLUctlNew.PBXComponentNAS> switchBoxes = CreatedPbxControls.Where(x => x.Type == "SwitchBox").ToList();
            if (!switchBoxes.Any())
            {
                int? ExtensionStartNo = jalvoTra.Helper.GetProgramByID(1436)?.ExtensionStartNo;

                return ExtensionStartNo ?? 3900;
            }
            else
            {
                int extensionNo = switchBoxes.Select(x => int.Parse(x.Extension)).Max(x => x);

                return extensionNo + 1;
            }

        }


        /// <summary>
        /// Each call lowers NextID by one and returns it, so rows created in this session get IDs
        /// that keep decreasing and do not repeat.
        /// </summary>
        internal int getNextID()
        {
            NextID -= 1;
            return NextID;
        }

        /// <summary>
        /// Adds the row to the table before returning it, so the caller fills in a row that is
        /// already in dsIPManager. The extension is computed before the add, so it is based on the
        /// rows that already exist.
        /// </summary>
        internal DataRow CreateNewRow(string TableName)
        {
            DataRow newrow = dsIPManager.Tables[TableName].NewRow();
            newrow["Company"] = ActiveCompany;
            newrow["ID"] = getNextID();
            if (TableName != "DDI") // Don't need extensionnumber in the Tables: DDI
            {
                int ext = FindNextExtension(TableName);
                newrow["Extension"] = ext;
            }

            dsIPManager.Tables[TableName].Rows.Add(newrow);

            return newrow;

        }

        /// <summary>
        /// Gathers into extCol, keyed by extension, the component given plus every component
        /// reachable through DUALtag or through the Tag of its child controls. The Contains checks
        /// stop cycles and duplicate keys. Any Tag found this way must be a Uctl, otherwise the
        /// cast throws. A null component leaves the collection unchanged.
        /// </summary>
        internal Collection findExtensionsInDDI(DLLUctlNew.Uctl Uctl, Collection extCol)
        {
            if (Uctl == null)
            {
                return extCol;
            }

            // Adding a key that is already present throws, so the caller must not pass a
            // collection that already holds this extension.
            extCol.Add(Uctl, Uctl.Extension);

            if (Uctl.DUALtag != null)
            {
                DLLUctlNew.Uctl DualUctl = (DLLUctlNew.Uctl)Uctl.DUALtag;
                if (!extCol.Contains(DualUctl.Extension))
                {
                    findExtensionsInDDI(DualUctl, extCol); // recursion!
                }
            }

            foreach (Control comp in Uctl.Controls)
            {
                if (comp.Tag != null)
                {
                    DLLUctlNew.Uctl childUctl = (DLLUctlNew.Uctl)comp.Tag;
                    if (!extCol.Contains(childUctl.Extension))
                    {
                        findExtensionsInDDI(childUctl, extCol);
                    }
                }
            }

            return extCol;
        }

        /// <summary>
        /// An IVR counts as having buttons if any of the ten digit columns ext0 to ext9 holds text.
        /// DBNull converts to an empty string, so empty cells count as unused.
        /// </summary>
        internal bool IVRhasBtn(DataRow row)
        {
            if (!string.IsNullOrEmpty(row["ext1"].ToString()) | !string.IsNullOrEmpty(row["ext2"].ToString()) | !string.IsNullOrEmpty(row["ext3"].ToString()) | !string.IsNullOrEmpty(row["ext4"].ToString()) | !string.IsNullOrEmpty(row["ext5"].ToString()) | !string.IsNullOrEmpty(row["ext6"].ToString()) | !string.IsNullOrEmpty(row["ext7"].ToString()) | !string.IsNullOrEmpty(row["ext8"].ToString()) | !string.IsNullOrEmpty(row["ext9"].ToString()) | !string.IsNullOrEmpty(row["ext0"].ToString()))
            {
                return true;
            }

            return false;
        }



        /// <summary>
        /// The getter ignores the caption that is shown and returns the translated Title, or ""
        /// when Title is not set.
        /// </summary>
        public override string Text
        {
            get
            {
                if (!string.IsNullOrEmpty(Title))
                { return Tr(Title); }
                return "";
            }
            // With a company selected, the caption becomes translated text, " | ", company name,
            // ": " and the id. For example, company 12 named "Acme" gives "… | Acme: 12". With no
            // company, the value is shown untranslated and is kept as Title only when it is one of
            // the two call-list captions and no Title is set yet.
            set
            {
                if (ActiveCompany > -1)
                {

                    base.Text = Tr(value) + " | " + companyNameVpbx + ": " + ActiveCompany.ToString();
                }
                else
                {
                    base.Text = value;
                    if (string.IsNullOrEmpty(Title) && value == "Incoming Calls" | value == "Outgoing Calls")
                    { Title = value; }
                }
            }
        }

        /// <summary>
        /// Does nothing when no panel is active or when the company chosen in Helper is the one
        /// already shown. A call with another ActionType reloads the current company without
        /// changing ActiveCompany.
        /// </summary>
        internal void CompanyChange(ActionType saveTyp)
        {
            if (activePanel == null)
                return;
            if (saveTyp == ActionType.CompanyChange && ActiveCompany == Helper.company.Id)
                return;

            // Set before the save prompt. On Cancel it is cleared again before returning.
            IsCompanyChange = true;

            reachableMobileExecuted = false;

            // Only unsaved changes by a user with write access trigger the prompt. Yes saves
            // first, No drops the changes and continues, Cancel aborts the switch.
            if (panelHasChanges && ReadOnlyAccessControl.IsReadOnlyAccess() == false)
            {
                DialogResult dialogResult = RadMessageBox.Show(Environment.NewLine + Tr("You have made changes, do you want to save?"), RadProgram.MdiChild.Text, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    SaveNow(false);
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    IsCompanyChange = false;
                    return;
                }
            }

            // The websocket subscription of the shown company is dropped only once the board is
            // reloaded, so choosing the already active company or cancelling keeps it.
            if (websocket != null)
            {
                // This must run before ActiveCompany is overwritten below, otherwise the new
                // company would be unsubscribed instead of the old one.
                websocket.Unsubscribe(new List<int>() { ActiveCompany }.ToArray());
            }

            if (saveTyp == ActionType.CompanyChange)
            {
                ActiveCompany = Helper.company.Id;
                companyNameVpbx = Helper.company.name;
                // Stores the choice in the settings so it is kept as the active company.
                Settings.Default.ActiveCompany = ActiveCompany;
            }


            // The ranges are set before the values, so a value of 0 is always inside the range.
            HScrl.Minimum = 0;
            HScrl.Maximum = 10;

            VScrl.Minimum = 0;
            VScrl.Maximum = 10;

            VScrl.Value = 0;
            HScrl.Value = 0;

            HandleScrollBars(null, null);
            FocusedComp = null;
            activePanel.Invalidate();
            // StartProgram reloads the board for saveTyp after the view has been reset.
            StartProgram(saveTyp);

            Focus();
            // Runs the setter again so the caption shows the new company name and id.
            Text = Text;
        }

        /// <summary>
        /// Shows every context-menu item except "Connect", whose visibility is left as it is, on
        /// both placed and unused components. DDI, External and LCR components are left alone, and
        /// null entries are skipped.
        /// </summary>
        internal void EnablePbxContextMenus()
        {
            foreach (DLLUctlNew.PBXComponentNAS comp in CreatedPbxControls)
            {
                if (comp != null)
                {
                    switch (comp.Type)
                    {
                        case "DDI":
                        case "External":
                        case "LCR":
                            {
                                break;
                            }

                        default:
                            {
                                foreach (MenuItem mnuitem in comp.CntxMenu.MenuItems)
                                {
                                    if (mnuitem.Name != "Connect")
                                        mnuitem.Visible = true;
                                }

                                break;
                            }
                    }
                }
            }

            foreach (DLLUctlNew.PBXComponentNAS comp in CreatedUnusedPbxControls)
            {
                if (comp != null)
                {
                    switch (comp.Type)
                    {
                        case "DDI":
                        case "External":
                        case "LCR":
                            {
                                break;
                            }

                        default:
                            {
                                foreach (MenuItem mnuitem in comp.CntxMenu.MenuItems)
                                {
                                    if (mnuitem.Name != "Connect")
                                        mnuitem.Visible = true;
                                }

                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Hides every item, including "Connect", on the same component types. Every control in
        /// activePanel and pnlUnused must be a Uctl, because the foreach casts each one.
        /// </summary>
        internal void DisableContextMenus()
        {
            foreach (DLLUctlNew.Uctl Uctl in activePanel.Controls)
            {
                switch (Uctl.Type)
                {
                    case "DDI":
                    case "External":
                    case "LCR":
                        {
                            break;
                        }

                    default:
                        {
                            foreach (MenuItem mnuitem in Uctl.ContextMenu.MenuItems)
                                mnuitem.Visible = false;
                            break;
                        }
                }
            }

            foreach (DLLUctlNew.Uctl Uctl in pnlUnused.Controls)
            {
                switch (Uctl.Type)
                {
                    case "DDI":
                    case "External":
                    case "LCR":
                        {
                            break;
                        }

                    default:
                        {
                            foreach (MenuItem mnuitem in Uctl.ContextMenu.MenuItems)
                                mnuitem.Visible = false;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Returns the first QueueMember button on this queue whose member extension equals ext, or
        /// null. Null and "" are treated as equal on both sides.
        /// </summary>
        internal DLLUctlNew.PBXButtonNAS QueueMemberExist(DLLUctlNew.PBXComponentNAS uctl, string ext)
        {
            for (int i = 0, loopTo = uctl.Buttons.Count - 1; i <= loopTo; i++)
            {
                DLLUctlNew.PBXButtonNAS btn = uctl.Buttons[i];
                if (btn.Name == "QueueMember")
                {
                    if ((btn.QueueMemberExtension ?? "") == (ext ?? "")) // check if the btn has the same ext at this ext
                    {
                        return btn;
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// Searches every Queues component for buttons whose QueueMemberExtension equals this
        /// component's extension, whatever the button's name. Queues with null Buttons are skipped.
        /// </summary>
        private List<DLLUctlNew.PBXButtonNAS> GetQueueMemberButton(DLLUctlNew.PBXComponentNAS uctl)
        {
            List<DLLUctlNew.PBXButtonNAS> btns = new List<DLLUctlNew.PBXButtonNAS>();
            
            var queues = CreatedPbxControls.Where(p => p.Type == "Queues")?.ToList();
            if (queues != null)
            {
                for (int i = 0, loopTo = queues.Count - 1; i <= loopTo; i++)
                {
                    var btns_ = queues[i].Buttons;
                    if (btns_ != null)
                    {
                        for (int k = 0, loopTo1 = btns_.Count - 1; k <= loopTo1; k++)
                        {
                            if ((btns_[k].QueueMemberExtension ?? "") == (uctl.Extension ?? ""))
                            {
                                btns.Add(btns_[k]);
                            }
                        }
                    }
                }
            }

            return btns;
        }

        /// <summary>
        /// More than one Queues component can carry the same extension, so the members of all of
        /// them are combined.
        /// </summary>
        private List<DLLUctlNew.PBXButtonNAS> GetQueueMembersByQueue(string queueExtension)
        {
            List<DLLUctlNew.PBXComponentNAS> queues = CreatedPbxControls.Where(x => x.Type == "Queues" && x.Extension == queueExtension).ToList();

            List<DLLUctlNew.PBXButtonNAS> QueueMembers = new List<DLLUctlNew.PBXButtonNAS>();

            foreach (var queue in queues)
            {
                List<DLLUctlNew.PBXButtonNAS> Members = queue.Buttons.Where(x => x.Name == "QueueMember").ToList();
                QueueMembers.AddRange(Members);

            }

            return QueueMembers;
        }

        /// <summary>
        /// Uses plain string equality, so a null memberExtension matches only buttons whose member
        /// extension is null.
        /// </summary>
        private List<DLLUctlNew.PBXButtonNAS> GetQueueMembersByMember(string memberExtension)
        {
            List<DLLUctlNew.PBXComponentNAS> queues = CreatedPbxControls.Where(x => x.Type == "Queues").ToList();

            List<DLLUctlNew.PBXButtonNAS> QueueMembers = new List<DLLUctlNew.PBXButtonNAS>();

            foreach (var queue in queues)
            {
                List<DLLUctlNew.PBXButtonNAS> Members = queue.Buttons.Where(x => x.Name == "QueueMember" && x.QueueMemberExtension == memberExtension).ToList();
                QueueMembers.AddRange(Members);

            }

            return QueueMembers;
        }

        /// <summary>
        /// Returns every component of type Queues.
        /// </summary>
        private List<DLLUctlNew.PBXComponentNAS> GetQueueMembersParentByMember(string memberExtension)
        {
            return CreatedPbxControls.Where(x => x.Type == "Queues")?.ToList();
        }

        /// <summary>
        /// Applies a pause event to the component's menu and label and to every queue-member button
        /// for that extension, then repaints both panels.
        /// </summary>
        private void HandlePauseChange(PauseEventArgs e)
        {
            string Extension = e.Extension;
            // An eight-character extension is looked up in MobileNumbers and replaced by the
            // internal extension only when exactly one row matches. Zero or several matches keep
            // the number as it is. Quotes are doubled because the text is placed inside a
            // DataTable.Select expression.
            if (!string.IsNullOrWhiteSpace(Extension) && Extension.Length == 8) // mobilenumbers
            {
                var rows = dsIPManager.Tables["MobileNumbers"].Select($"Mobile = '{Extension.Replace("'", "''")}'");
                if (rows.Count() == 1) Extension = rows[0]["Extension"].ToString();
            }

            var comp = findExtension(Extension, true, false, false);
            if (comp != null)
            {
                if (comp.CntxMenu != null && comp.CntxMenu.MenuItems["PAUSE"] != null)
                {
                    comp.CntxMenu.MenuItems["PAUSE"].Checked = e.isOn;
                }

                // When pause is on, the label takes the colours from GetExtensionStatusColor. When
                // pause is off, the label is reset to black on white.
                var statusColor = GetExtensionStatusColor(Extension, e.isOn ? MemberStatus.PAUSE_ON : MemberStatus.PAUSE_OFF, comp);
                comp.lblDescriptionBackColor = e.isOn ? statusColor.Background : Color.White;
                comp.lblDescriptionForeColor = e.isOn ? statusColor.Foreground : Color.Black;
            }

            // Queue members are matched with the raw event extension, not the mapped one, so
            // members registered under a mobile number are updated too.
            List<DLLUctlNew.PBXButtonNAS> QueueMembers = GetQueueMembersByMember(e.Extension);
            foreach (DLLUctlNew.PBXButtonNAS QueueMember in QueueMembers)
            {
                UpdateMember(QueueMember, e.Extension, e.isOn ? MemberStatus.PAUSE_ON : MemberStatus.PAUSE_OFF);
            }

            activePanel.Invalidate();
            pnlUnused.Invalidate();
        }

        /// <summary>
        /// Sets newStatus on every queue button that refers to uctl's extension, in any queue.
        /// </summary>
        void DNDQueueMember(DLLUctlNew.PBXComponentNAS uctl, string extension, MemberStatus newStatus)
        {
            List<DLLUctlNew.PBXButtonNAS> btns = GetQueueMemberButton(uctl);

            foreach (var btn in btns)
            {
                UpdateMember(btn, extension, newStatus);
            }
        }

        /// <summary>
        /// Works out a member's status by priority: registered gives IDLE, otherwise OFF_DUTY, then
        /// pause overrides that and DND overrides both. For example, an extension that is
        /// registered, paused and on DND ends as DND_ON.
        /// </summary>
        private void SetMemberStatus(DLLUctlNew.PBXButtonNAS btn,string extension)
        {
            asteriskEventHandler.PeerStates.TryGetValue(extension, out PeerStateEvent peerState);
            var status = peerState != null && peerState.State == AsteriskService.Services.DTO.PeerState.Registered ? MemberStatus.IDLE : MemberStatus.OFF_DUTY;

            if (asteriskEventHandler.PausedExtensions != null && asteriskEventHandler.PausedExtensions.Any(p => (p.Key ?? "") == (extension ?? "")))
            {
                status = MemberStatus.PAUSE_ON;
            }
            if (asteriskEventHandler.DndExtensions != null && asteriskEventHandler.DndExtensions.Any(p => (p.Key ?? "") == (extension ?? "")))
            {
                status = MemberStatus.DND_ON;
            }

            UpdateMember(btn, extension, status);
        }

        /// <summary>
        /// Eight-character extensions and MobileNumbers components always count as online. Without
        /// an event handler the answer is false; otherwise only a Registered peer state counts as
        /// online.
        /// </summary>
        private bool CheckExtensionOnline(DLLUctlNew.PBXComponentNAS component)
        {
            if(component.Extension.Length == 8 || component.Type == "MobileNumbers")
            {
                return true;
            }

            if (asteriskEventHandler == null)
            {
                return false;
            }

            asteriskEventHandler.PeerStates.TryGetValue(component.Extension, out PeerStateEvent peerState);
            return peerState != null && peerState.State == AsteriskService.Services.DTO.PeerState.Registered;
        }
    }
}
