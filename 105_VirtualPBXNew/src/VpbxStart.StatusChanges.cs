/*
 * Reacts to telephony status events (do-not-disturb, call forwarding, dual ringing, switch legs,
 * reachability, extension info and lost connection) by finding the matching PBX component and
 * repainting it, changing its context menu items and linking it to related controls. An
 * 8-character number is treated as a mobile number and, where the MobileNumbers table in
 * dsIPManager has exactly one row for it, is replaced by that row's extension. Queue member
 * colours come from merging the caller's status with the live PeerStates, PausedExtensions and
 * DndExtensions of asteriskEventHandler, where DND outranks pause and pause outranks reachability.
 * The forwarding and dual handlers share the CreatedPbxControls and CreatedUnusedPbxControls
 * lists, moving reused external phone controls from the second to the first. Several handlers
 * finish by invalidating activePanel and pnlUnused so both panels repaint.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Windows.Forms;
using VirtualPBXNew;
using System.Xml.Linq;
using Telerik.WinControls.RadPageView;
using Communicator.Light.Client;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Responses;
using Communicator.Services.DTO;
using ThreadSafeHandler;
using VirtualPBXNew.Enums;
using AsteriskService.Services.DTO;
using AsteriskService.Services.DTO.Events;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    public abstract partial class VpbxStart : jalvoTra.mdiChild
    {
        /// <summary>
        /// Builds a status from the live lists, and later checks overwrite earlier ones: a
        /// reachable peer gives ONLINE, a paused extension gives PAUSE_ON, and a DND extension
        /// gives DND_ON. So an extension that is both paused and in DND reports DND_ON. The
        /// extension must be non-null, because its Length is read before any null coalescing.
        /// </summary>
        private MemberStatus GetExtensionCurrentStatus(string extension)
        {
            var newStatus = MemberStatus.OFFLINE;
            // An 8-character value starts as ONLINE, so for example "12345678" stays ONLINE even
            // when there is no handler or no peer entry. Any other value starts as OFFLINE.
            if (extension.Length == 8) //if the extesnion is a mobil number, display with the DND_OFF color
            { newStatus = MemberStatus.ONLINE; }
            // With no event handler there is no live state, so only the length-based default is
            // returned.
            if (asteriskEventHandler == null) return newStatus;
            // Ta status och kolla i PeerStates
            asteriskEventHandler.PeerStates.TryGetValue(extension, out PeerStateEvent peer);
            if (peer is not null && peer.State == PeerState.REACHABLE)
                newStatus = MemberStatus.ONLINE;
            // Kolla också i DND och Pause listor
            if (asteriskEventHandler.PausedExtensions != null && asteriskEventHandler.PausedExtensions.Any(p => (p.Key ?? "") == (extension ?? "")))
                newStatus = MemberStatus.PAUSE_ON;
            // Checked after the pause list so that DND wins when an extension appears in both.
            if (asteriskEventHandler.DndExtensions != null && asteriskEventHandler.DndExtensions.Any(p => (p.Key ?? "") == (extension ?? "")))
                newStatus = MemberStatus.DND_ON;

            return newStatus;
        }

        /// <summary>
        /// Recolours one queue member button. All four gradient colour slots get the same
        /// background, so the button draws as a flat colour. GetExtensionStatusColor may replace
        /// the passed status with what the live lists say.
        /// </summary>
        private void UpdateMember(DLLUctlNew.PBXButtonNAS btn, string extension, MemberStatus newStatus = MemberStatus.UNKNOWN)
        {
            var newColors = GetExtensionStatusColor(extension, newStatus);
            btn.BackColor = newColors.Background;
            btn.BackColor2 = newColors.Background;
            btn.BackColor3 = newColors.Background;
            btn.BackColor4 = newColors.Background;
            btn.ForeColor = newColors.Foreground;
            // invalidate panels
            activePanel.Invalidate();
            pnlUnused.Invalidate();
        }

        /// <summary>
        /// Refreshes an extension component and its queue member buttons; components of any type
        /// other than SIPExtensions or MobileNumbers are ignored. An UNKNOWN status is first
        /// resolved from the live lists. The body colours follow CheckExtensionOnline, while the
        /// description label follows the status. The resolved status is then passed on to every
        /// member button.
        /// </summary>
        public void UpdateComponent(DLLUctlNew.PBXComponentNAS component, string extension, MemberStatus newStatus = MemberStatus.UNKNOWN)
        {
            if (component == null) return;
            if (component.Type != "SIPExtensions" && component.Type != "MobileNumbers") return; // Only update members
            if (newStatus == MemberStatus.UNKNOWN)
                newStatus = GetExtensionCurrentStatus(extension);
            // The body state comes from CheckExtensionOnline on the component, not from newStatus.
            // So a component whose status resolves to ONLINE can still be drawn as noConnection.
            bool ExtOnline = CheckExtensionOnline(component);
            component.State = ExtOnline ? DLLUctlNew.State.Normal : DLLUctlNew.State.noConnection;
            component.BackColor = ExtOnline ? Color.LightSteelBlue : Color.LightGoldenrodYellow;
            component.CaptionBackColor = ExtOnline ? Color.Khaki : Color.LightGray;
            component.CaptionForeColor = Color.Black;
            // Control the description
            if (newStatus == MemberStatus.DND_ON || newStatus == MemberStatus.DND_OFF || newStatus == MemberStatus.PAUSE_ON || newStatus == MemberStatus.PAUSE_OFF)
            {
                // For ONLINE or OFFLINE the description label keeps its current colours. Passing
                // the component lets a component linked to a mobile number be shown as online
                // instead of gray.
                var newColors = GetExtensionStatusColor(extension, newStatus, component);
                component.lblDescriptionBackColor = newColors.Background;
                component.lblDescriptionForeColor = newColors.Foreground;
            }

            // Efter detta ska alla buttons som är queueMembers uppdateras
            foreach (var btn in GetQueueMemberButton(component))
            {
                // The status passed here is never UNKNOWN, because UNKNOWN was replaced above.
                UpdateMember(btn, extension, newStatus);
            }
        }

        /// <summary>
        /// Maps an extension's status to a background and foreground colour. With a handler
        /// present, DND_OFF and PAUSE_OFF are first turned into ONLINE or OFFLINE from peer
        /// reachability, and then the pause and DND lists override in that order. For example,
        /// extension "201" with DND_OFF, unreachable, in no list, not in AllMobiles and no
        /// component resolves to OFFLINE, which gives gray on white.
        /// </summary>
        private (Color Background, Color Foreground) GetExtensionStatusColor(string extension, MemberStatus newStatus, DLLUctlNew.PBXComponentNAS? uctl = null)
        {
            Color backCol, foreCol;
            if (asteriskEventHandler != null)
            {
                asteriskEventHandler.PeerStates.TryGetValue(extension, out PeerStateEvent peer);
                // Only the "off" statuses are derived again; an ONLINE, OFFLINE or ON status
                // passed in is kept unless a list below names the extension.
                if (newStatus == MemberStatus.DND_OFF || newStatus == MemberStatus.PAUSE_OFF)
                {
                    newStatus = (peer is not null && peer.State == PeerState.REACHABLE) ? MemberStatus.ONLINE : MemberStatus.OFFLINE;
                }
                // The live lists outrank the passed status, so a DND_OFF event for an extension
                // still listed in DndExtensions still paints red.
                if (asteriskEventHandler.PausedExtensions != null && asteriskEventHandler.PausedExtensions.Any(p => (p.Key ?? "") == (extension ?? "")))
                    newStatus = MemberStatus.PAUSE_ON;
                if (asteriskEventHandler.DndExtensions != null && asteriskEventHandler.DndExtensions.Any(p => (p.Key ?? "") == (extension ?? "")))
                    newStatus = MemberStatus.DND_ON;
            }
            // OFFLINE becomes ONLINE when the extension can reach a mobile: when it is 8
            // characters long, is listed in AllMobiles, or its component is a MobileNumbers type
            // or has a Mobile that is listed in AllMobiles.
            if (newStatus == Enums.MemberStatus.OFFLINE &&
                (extension.Length == 8 || AllMobiles.Contains(extension) // Mobilnr or this extension HAVE a mobil nr
                || (uctl is not null && (uctl.Type == "MobileNumbers" || AllMobiles.Contains(uctl.Mobile)))))
            {
                newStatus = MemberStatus.ONLINE;
            }
            // ONLINE and every value without its own case share khaki on black. That includes
            // UNKNOWN, and DND_OFF or PAUSE_OFF when there is no handler.
            switch (newStatus)
            {
                case MemberStatus.OFFLINE:
                    backCol = Color.Gray;
                    foreCol = Color.White;
                    break;
                case MemberStatus.PAUSE_ON:
                    backCol = Color.Blue;
                    foreCol = Color.White;
                    break;
                case MemberStatus.DND_ON:
                    backCol = Color.Red;
                    foreCol = Color.White;
                    break;
                case MemberStatus.ONLINE:
                    backCol = Color.Khaki;
                    foreCol = Color.Black;
                    break;
                default:
                    backCol = Color.Khaki;
                    foreCol = Color.Black;
                    break;
            }
            return (backCol, foreCol);
        }

        /// <summary>
        /// Applies a DND event. It maps a mobile number to its extension, finds the component, sets
        /// the DND menu check and the description colours, and passes the state on through
        /// DNDQueueMember. Under read-only access it then disables the DND item. Last, it recolours
        /// the queue member buttons found for the raw event extension.
        /// </summary>
        internal void HandleDNDChange(DndEventArgs e)
        {


            string Number = e.Extension;
            // Only a single exact match in MobileNumbers replaces the number; no match or several
            // matches leave the mobile number as it is. Single quotes are doubled to fit
            // DataTable.Select filter syntax, so O'Neil becomes 'O''Neil'.
            if (!string.IsNullOrWhiteSpace(Number) && Number.Length == 8) // if a mobilnumber is given in the DNDToggle event, it should find and set the extension
            {
                DataRow[] FindMobile = dsIPManager.Tables["MobileNumbers"].Select("Mobile = '" + Number.Replace("'", "''") + "'");
                if (FindMobile.Count() == 1)
                    Number = FindMobile[0]["Extension"].ToString();
            }

            // When no component is found, all component changes are skipped, but the queue member
            // buttons below are still recoloured.
            DLLUctlNew.PBXComponentNAS? UctlToSet = findExtension(Number, true, false, false);
            // finds the extension and set new contextmenu state.
            if (e.isOn == true)
            {
                if (UctlToSet is not null)
                {
                    if ((UctlToSet.CntxMenu is not null) && (UctlToSet.CntxMenu.MenuItems["DND"] != null))
                    {
                        UctlToSet.CntxMenu.MenuItems["DND"].Checked = true;
                    }
                    UctlToSet.lblDescriptionBackColor = Color.Red;
                    UctlToSet.lblDescriptionForeColor = Color.White;
                    // The raw event state is passed on as given, without checking it against the
                    // live lists.
                    DNDQueueMember(UctlToSet, Number, MemberStatus.DND_ON);
                }
            }
            else
            {
                if (UctlToSet is not null)
                {
                    if ((UctlToSet.CntxMenu is not null) && (UctlToSet.CntxMenu.MenuItems["DND"] != null))
                    {
                        UctlToSet.CntxMenu.MenuItems["DND"].Checked = false;
                    }
                    // Turning DND off resets the label to fixed white on black, not to a status
                    // colour.
                    UctlToSet.lblDescriptionBackColor = Color.White;
                    UctlToSet.lblDescriptionForeColor = Color.Black;
                    DNDQueueMember(UctlToSet, Number, MemberStatus.DND_OFF);
                }
            }
            // This runs after the check mark is set, so read-only users still see the DND state
            // but cannot toggle it.
            if (ReadOnlyAccessControl.IsReadOnlyAccess() && UctlToSet is not null)
            {
                if (UctlToSet.CntxMenu is not null)
                {
                    ReadOnlyAccessControl.SetEnableMenuItem(UctlToSet.CntxMenu, "DND", false);
                }
            }

            // Queue members are looked up by e.Extension, not by the mapped Number. A DND event
            // given as a mobile number therefore updates the buttons keyed by that mobile number.
            var queueMembers = GetQueueMembersByMember(e.Extension);
            foreach (var member in queueMembers)
            {
                UpdateMember(member, e.Extension, e.isOn ? MemberStatus.DND_ON : MemberStatus.DND_OFF);
            }

            // invalidate panels
            activePanel.Invalidate();
            pnlUnused.Invalidate();
        }

        /// <summary>
        /// Applies a call-forward event. Both the forwarding extension and the target are mapped
        /// from mobile numbers, and the CFWD menu item is created on the source if it is missing.
        /// Three cases follow: the target is a known control; the target is empty, which turns
        /// forwarding off and cancels the scheduled action; or the target is an unknown number,
        /// which on the incoming panel gets an external phone control. Finally the expiration
        /// tooltip is set and the source is placed next to the target.
        /// </summary>
        internal void HandleCFWDChange(CfwdEventArgs e, bool ComeFromIsStarting, DLLUctlNew.PBXComponentNAS? SourceUctl = null)
        {

            // rewrite extensions with mobil number, to extnesions. 
            string Number = e.Extension;
            string CFWDNumber = e.Number;
            if (e.Extension.Length == 8) // if a mobilnumber is given in the Cfwd event, it should find and set the extension
            {
                DataRow[] FindMobile = dsIPManager.Tables["MobileNumbers"].Select("Mobile = '" + Number.Replace("'", "''") + "'");
                if (FindMobile.Count() == 1)
                    Number = FindMobile[0]["Extension"].ToString();
            }
            // The target gets the same single-match mobile mapping, so a forward to a registered
            // mobile links to that mobile's extension control.
            if (e.Number.Length == 8) // if a mobilnumber is given in the Cfwd event, it should find and set the extension
            {
                DataRow[] FindMobile = dsIPManager.Tables["MobileNumbers"].Select("Mobile = '" + e.Number.Replace("'", "''") + "'");
                if (FindMobile.Count() == 1)
                    CFWDNumber = FindMobile[0]["Extension"].ToString();
            }

            // The target is resolved first, because whether it exists is passed as the third
            // argument of the source lookup.
            var CfwdExtension = findExtension(CFWDNumber, true, false, true);


            var CtrlToSet = findExtension(Number, true, CfwdExtension is not null, true);
            string customToolTip = "";
            if (CtrlToSet is not null)
            {

                // Adding the item when it is missing means every later MenuItems["CFWD"] lookup
                // finds it by its Name key. A new ContextMenu is created when the control has
                // none, and the item's Tag points back to the control.
                if ((CtrlToSet.CntxMenu is null) || (CtrlToSet.CntxMenu.MenuItems.ContainsKey("CFWD") == false))
                {
                    ContextMenu activeMenu;
                    MenuItem CfwdItem = new(Tr("CFWD"), Event_CFWD);
                    if (CtrlToSet.CntxMenu is null)
                        activeMenu = new();
                    else
                        activeMenu = CtrlToSet.CntxMenu;
                    CfwdItem.Tag = CtrlToSet;
                    CfwdItem.Name = "CFWD";
                    CfwdItem.Checked = false;
                    activeMenu.MenuItems.Add(CfwdItem);
                    CtrlToSet.CntxMenu = activeMenu;
                }
                // For a known target, the source is tinted LightGoldenrodYellow and the two
                // controls reference each other: the source through CFWDtag and lblDescriptionTag,
                // the target through its Tag.
                if (CfwdExtension is not null)
                {
                    // turn on cfwd
                    CtrlToSet.CntxMenu.MenuItems["CFWD"].Checked = true;
                    CtrlToSet.CntxMenu.MenuItems["CFWD"].Text = Tr("CFWD") + ": " + CfwdExtension.Extension;
                    CtrlToSet.lblDescriptionTag = CfwdExtension;
                    CtrlToSet.ToolTipText = Tr("All calls are forwarded to ") + " " + CfwdExtension.Extension;
                    CtrlToSet.BackColor = Color.LightGoldenrodYellow;
                    CfwdExtension.Tag = CtrlToSet;
                    CtrlToSet.CFWDtag = CfwdExtension;
                    customToolTip = Tr("All calls are forwarded to ") + " " + CfwdExtension.Extension;
                    // Enabled only without read-only access, so a read-only user sees the forward
                    // but cannot toggle it.
                    ReadOnlyAccessControl.SetEnableMenuItem(CtrlToSet.CntxMenu, "CFWD", !ReadOnlyAccessControl.IsReadOnlyAccess());
                }
                else
                {
                    string sCfwdExtetion = string.Empty;
                    if (CfwdExtension is not null)
                    { sCfwdExtetion = CfwdExtension.Extension; }
                    customToolTip = Tr("All calls are forwarded to ") + " " + sCfwdExtetion + " until ";
                    // An empty target number means forwarding was switched off. The item is reset,
                    // the links are cleared, the colour goes back to LightSteelBlue, and the
                    // scheduled CFWD action is cancelled without waiting for the result.
                    if (string.IsNullOrEmpty(e.Number))
                    {
                        // turn off cfwd
                        CtrlToSet.CntxMenu.MenuItems["CFWD"].Checked = false;
                        CtrlToSet.CntxMenu.MenuItems["CFWD"].Text = Tr("CFWD");
                        CtrlToSet.lblDescriptionTag = null;
                        CtrlToSet.ToolTipText = "";
                        CtrlToSet.BackColor = Color.LightSteelBlue;
                        CtrlToSet.CFWDtag = null;
                        UpdateEmployeeStateEntry(e.Extension);
                        ReadOnlyAccessControl.SetEnableMenuItem(CtrlToSet.CntxMenu, "CFWD", !ReadOnlyAccessControl.IsReadOnlyAccess());
                        activePanel.Invalidate();
                    }
                    else
                    {
                        // A forward to a number with no control: the source is registered in
                        // CreatedPbxControls and its menu shows the raw number.
                        CreatedPbxControls.Add(CtrlToSet);
                        CtrlToSet.CntxMenu.MenuItems["CFWD"].Checked = true;
                        CtrlToSet.CntxMenu.MenuItems["CFWD"].Text = Tr("CFWD") + ": " + e.Number;
                        CtrlToSet.CFWDtag = CfwdExtension;
                        ReadOnlyAccessControl.SetEnableMenuItem(CtrlToSet.CntxMenu, "CFWD", !ReadOnlyAccessControl.IsReadOnlyAccess());
                        // Only on the incoming panel is a visible external phone control linked;
                        // elsewhere CFWDtag stays as CfwdExtension, which is null in this branch.
                        if (IsIncomingPanel)
                        {
                            DLLUctlNew.PBXComponentNAS uctlExternal;
                            // A created but unused control that matches the number by extension or
                            // by mobile is reused and moved from the unused list to the created
                            // list, instead of building a second control.
                            var FindUnusedExtension = CreatedUnusedPbxControls.FirstOrDefault(p => (p.Extension ?? "") == (e.Number ?? "") | (p.Mobile ?? "") == (e.Number ?? ""));
                            if (FindUnusedExtension is not null)
                            {
                                // get the existing extension, since it's already created
                                uctlExternal = FindUnusedExtension;
                                // remove the external phone from the unused phones and add to the created phones
                                CreatedUnusedPbxControls.Remove(uctlExternal);
                                CreatedPbxControls.Add(uctlExternal);
                            }
                            else
                                // Create an external phone if the cfwd extension does not exist
                                uctlExternal = CreateExternalPhoneControl(e.Number);
                            CtrlToSet.lblDescriptionTag = uctlExternal;
                            uctlExternal.Tag = CtrlToSet;
                            CtrlToSet.CFWDtag = uctlExternal;
                            CtrlToSet.ToolTipText = Tr("All calls are forwarded to ") + uctlExternal.Extension;
                            customToolTip = CtrlToSet.ToolTipText;
                            EnablePbxContextMenus();
                            CtrlToSet.BackColor = Color.LightGoldenrodYellow;
                        }
                    }
                }
            }
            // Runs for every found control whatever branch was taken. HasScheduledAction is
            // cleared first, so a control without a pending expiration loses its marker. When a
            // date exists, the tooltip ends with " until " and the date in dd.MM.yyyy HH:mm:ss
            // form.
            if (CtrlToSet is not null)
            {
                // Update the expiration date of the forwarded action
                string expirationDate = Conversions.ToString(GetExpirationDateOfExtensionAction(CtrlToSet.Extension, VirtualPBXNew.Enums.EnumPhoneActions.CFWDOn, ComeFromIsStarting));
                CtrlToSet.HasScheduledAction = false;
                if (!string.IsNullOrEmpty(expirationDate))
                {
                    CtrlToSet.HasScheduledAction = true;
                    CtrlToSet.ToolTipText = customToolTip + " until " + expirationDate;
                }
            }
            // Update forwarded extension position
            if (CfwdExtension is not null)
            {
                // The source control's tree is placed directly to the right of the target: at the
                // target's X plus its width, on the same Y.
                SetTreeLocations(CtrlToSet, CfwdExtension.Location.X + CfwdExtension.Width, CfwdExtension.Location.Y);
            }
            // invalidate panels
            activePanel.Invalidate();
            pnlUnused.Invalidate();
        }

        /// <summary>
        /// Returns the planned end of the extension's scheduled CFWD action as a local-time string,
        /// or an empty string when there is none, it has passed, or anything fails. At startup it
        /// reads the cached EmployeeStateScheduleList; otherwise it asks communicatorClient and
        /// blocks on .Result until the reply arrives. The declared type is object, but every path
        /// returns a string.
        /// </summary>
        public object GetExpirationDateOfExtensionAction(string extension, VirtualPBXNew.Enums.EnumPhoneActions phoneAction, bool IsComeFromStartProgram)
        {
            try
            {
                EmployeeStateSchedule? a;
                if (IsComeFromStartProgram)
                {
                    // A schedule matches when its EmployeeID is PBX_EMPLOYEE_CFWD and any of its
                    // actions names this extension; the first match wins.
                    a = EmployeeStateScheduleList.FirstOrDefault(p => p.EmployeeID == PBX_EMPLOYEE_CFWD && p.Actions.FirstOrDefault(m => (m.Extension ?? "") == (extension ?? "")) != null);
                }
                else
                {
                    a = Task.Run(async () => await communicatorClient.GetCurrentStateScheduleForExtension(ActiveCompany, extension, PBX_EMPLOYEE_CFWD)).Result.Data;

                }
                if (a is null) return string.Empty;

                // PlannedEndTime is compared with UtcNow, so it is treated as UTC and converted to
                // local time only for display. A null PlannedEndTime makes .Value throw, which the
                // catch turns into an empty string.
                if (a.PlannedEndTime.Value > DateTime.UtcNow)
                {
                    DateTime dateTime = Conversions.ToDate(a.PlannedEndTime.Value);
                    dateTime = dateTime.ToLocalTime();
                    return dateTime.ToString("dd.MM.yyyy HH:mm:ss");
                }
                else return string.Empty;
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller just sees no expiration.
                jalvoTra.Logger.Log.Error(ex, ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Starts cancelling the extension's scheduled PBX_EMPLOYEE_CFWD action for ActiveCompany
        /// and returns null at once. The task is not awaited, so the caller never sees its outcome.
        /// </summary>
        public object UpdateEmployeeStateEntry(string extension)
        {
            Task.Run(async () => await communicatorClient.CancelScheduledAction(ActiveCompany, PBX_EMPLOYEE_CFWD, extension));
            return null;
        }
        /// <summary>
        /// Applies a dual-ring event. It maps a mobile number to its extension, finds the source
        /// and target controls, and registers both when both exist. Then, as with forwarding, a
        /// known target is linked through DUALtag and Tag, an empty number clears the link, and an
        /// unknown number on the incoming panel is linked to an external phone control.
        /// </summary>
        internal void HandleDUALChange(DualEventArgs e)
        {


            string Number = e.Extension;
            if (Number.Length == 8) // if extension is a mobilnumber, it should be rewriten to an existing extension
            {
                DataRow[] FindMobile = dsIPManager.Tables["MobileNumbers"].Select("Mobile = '" + Number.Replace("'", "''") + "'");
                if (FindMobile.Count() == 1)
                    Number = FindMobile[0]["Extension"].ToString();
            }

            var FromExtension = findExtension(Number, true, false, true);
            // Unlike the source, the target number is looked up as given, without the mobile
            // mapping.
            var ToExtension = findExtension(e.Number, true, false, true);
            if (FromExtension is not null && ToExtension is not null)
            {
                // Each control is added only when ExtensionIsCreated reports its extension as
                // absent.
                if (!ExtensionIsCreated(FromExtension.Extension))
                    CreatedPbxControls.Add(FromExtension);
                if (!ExtensionIsCreated(ToExtension.Extension))
                    CreatedPbxControls.Add(ToExtension);
            }
            if (FromExtension is not null)
            {
                if (ToExtension is not null)
                {
                    if ((FromExtension.CntxMenu is not null) && (FromExtension.CntxMenu.MenuItems["DUAL"] != null))
                    {
                        FromExtension.CntxMenu.MenuItems["DUAL"].Checked = true;
                        FromExtension.CntxMenu.MenuItems["DUAL"].Text = Tr("DUAL") + ": " + ToExtension.Extension;
                        ReadOnlyAccessControl.SetEnableMenuItem(FromExtension.CntxMenu, "DUAL", !ReadOnlyAccessControl.IsReadOnlyAccess());
                    }
                    FromExtension.DUALtag = ToExtension;
                    ToExtension.Tag = FromExtension;
                    activePanel.Invalidate();
                }
                else
                if (string.IsNullOrEmpty(e.Number))
                {
                    if ((FromExtension.CntxMenu is not null) && (FromExtension.CntxMenu.MenuItems["DUAL"] != null))
                    {
                        FromExtension.CntxMenu.MenuItems["DUAL"].Checked = false;
                        FromExtension.CntxMenu.MenuItems["DUAL"].Text = Tr("DUAL");
                        ReadOnlyAccessControl.SetEnableMenuItem(FromExtension.CntxMenu, "DUAL", !ReadOnlyAccessControl.IsReadOnlyAccess());
                    }
                    FromExtension.DUALtag = null;
                }
                else
                {
                    CreatedPbxControls.Add(FromExtension);
                    // Here the DUALtag assignment and the external phone linking are inside the
                    // menu-item check, so a control without a DUAL item gets no link in this case.
                    if ((FromExtension.CntxMenu is not null) && (FromExtension.CntxMenu.MenuItems["DUAL"] != null))
                    {
                        FromExtension.CntxMenu.MenuItems["DUAL"].Checked = true;
                        FromExtension.CntxMenu.MenuItems["DUAL"].Text = Tr("DUAL") + ": " + e.Number;
                        FromExtension.DUALtag = ToExtension;
                        ReadOnlyAccessControl.SetEnableMenuItem(FromExtension.CntxMenu, "DUAL", !ReadOnlyAccessControl.IsReadOnlyAccess());
                        if (IsIncomingPanel)
                        {
                            DLLUctlNew.PBXComponentNAS uctlExternal;
                            var FindUnusedExtension = CreatedUnusedPbxControls.FirstOrDefault(p => (p.Extension ?? "") == (e.Number ?? "") | (p.Mobile ?? "") == (e.Number ?? ""));
                            if (FindUnusedExtension is not null)
                            {
                                // get the existing extension, since it's already created
                                uctlExternal = FindUnusedExtension;
                                // remove the external phone from the unused phones and add to the created phones
                                CreatedUnusedPbxControls.Remove(uctlExternal);
                                CreatedPbxControls.Add(uctlExternal);
                            }
                            else
                                uctlExternal = CreateExternalPhoneControl(e.Number);
                            FromExtension.DUALtag = uctlExternal;
                            uctlExternal.Tag = FromExtension;

                            EnablePbxContextMenus();
                        }
                    }
                }
                // Panels repaint only when a source control was found.
                activePanel.Invalidate();
                pnlUnused.Invalidate();
            }
        }
        /// <summary>
        /// Builds a component description for an outside number and hands it to CreatePbxComponent.
        /// It adds a Properties row of type External whose Extension and Label are the number, and
        /// a text Parameters row named Extension with a fresh ID from getNextID. The dataset from
        /// makeDataset must contain both tables.
        /// </summary>
        internal DLLUctlNew.PBXComponentNAS CreateExternalPhoneControl(string Number)
        {
            var xMac = makeDataset();

            var xmlRow = xMac.Tables["Properties"].NewRow();
            xmlRow["Type"] = "External";
            xmlRow["Extension"] = Number;
            xmlRow["Label"] = Number;
            xMac.Tables["Properties"].Rows.Add(xmlRow);

            xmlRow = xMac.Tables["Parameters"].NewRow();
            xmlRow["ID"] = getNextID();
            xmlRow["Type"] = "txt";
            xmlRow["Name"] = "Extension";
            xmlRow["Value"] = Number;
            xMac.Tables["Parameters"].Rows.Add(xmlRow);
            return CreatePbxComponent(xMac);
        }

        /// <summary>
        /// Shows which leg of a two-leg switch is active: the active leg button turns green and the
        /// other red. The ToggleSwitch menu item reads "Activate" and is unchecked for leg 1, and
        /// reads "Deactivate" and is checked otherwise. A component without a Leg1Extension button
        /// is left unchanged.
        /// </summary>
        internal void HandleSwitch(SwitchEventArgs e)
        {


            string Number = e.Extension;
            DLLUctlNew.PBXComponentNAS? UctlToSet = findExtension(Number, true, false, false);

            if (UctlToSet is not null)
            {
                var BtnLeg1 = UctlToSet.Buttons.Where(p => p.Name == "Leg1Extension").FirstOrDefault();
                if (BtnLeg1 is null)
                    return;
                var BtnLeg2 = UctlToSet.Buttons.Where(p => p.Name == "Leg1Extension").FirstOrDefault();
                BtnLeg1 = UctlToSet.Buttons.Where(p => p.Name == "Leg1Extension").FirstOrDefault();
                var BtnLeg1X = BtnLeg1;
                BtnLeg2 = UctlToSet.Buttons.Where(p => p.Name == "Leg2Extension").FirstOrDefault();
                var BtnLeg2X = BtnLeg2;

                BtnLeg1X.ForeColor = Color.White;
                BtnLeg2X.ForeColor = Color.White;



                // Leg1 is activated
                if (Conversions.ToDouble(e.Leg) == 1d)
                {
                    if ((UctlToSet.CntxMenu is not null) && (UctlToSet.CntxMenu.MenuItems["ToggleSwitch"] != null))
                    {
                        UctlToSet.CntxMenu.MenuItems["ToggleSwitch"].Checked = false;
                        UctlToSet.CntxMenu.MenuItems["ToggleSwitch"].Text = "Activate";
                    }
                    BtnLeg1X.BackColor = Color.Green;
                    BtnLeg1X.BackColor2 = Color.Green;
                    BtnLeg1X.BackColor3 = Color.Green;
                    BtnLeg1X.BackColor4 = Color.Green;
                    BtnLeg2X.BackColor = Color.Red;
                    BtnLeg2X.BackColor2 = Color.Red;
                    BtnLeg2X.BackColor3 = Color.Red;
                    BtnLeg2X.BackColor4 = Color.Red;
                }
                else
                {
                    if ((UctlToSet.CntxMenu is not null) && (UctlToSet.CntxMenu.MenuItems["ToggleSwitch"] != null))
                    {
                        UctlToSet.CntxMenu.MenuItems["ToggleSwitch"].Checked = true;
                        UctlToSet.CntxMenu.MenuItems["ToggleSwitch"].Text = "Deactivate";
                    }

                    BtnLeg2X.BackColor = Color.Green;
                    BtnLeg2X.BackColor2 = Color.Green;
                    BtnLeg2X.BackColor3 = Color.Green;
                    BtnLeg2X.BackColor4 = Color.Green;
                    BtnLeg1X.BackColor = Color.Red;
                    BtnLeg1X.BackColor2 = Color.Red;
                    BtnLeg1X.BackColor3 = Color.Red;
                    BtnLeg1X.BackColor4 = Color.Red;
                }
                activePanel.Invalidate();
            }
        }

        /// <summary>
        /// Highlights the switch box leg named by e.State, meaning the button whose IsSwitchBox is
        /// set and whose SwitchBoxLeg equals that state. If no such button exists, nothing changes.
        /// No panel is invalidated here.
        /// </summary>
        internal void HandleSwitchBox(SwitchBoxEventArgs e)
        {
            string Number = e.Extension;
            string legNum = e.State;
            var UctlToSet = findExtension(Number, true, false, false);
            if (UctlToSet is not null)
            {
                var BtnToToggle = UctlToSet.Buttons.Where(p => p.IsSwitchBox && (p.SwitchBoxLeg ?? "") == (legNum ?? "")).FirstOrDefault();
                if (BtnToToggle is null)
                    return;
                foreach (DLLUctlNew.PBXButtonNAS b in UctlToSet.Buttons)
                {

                    // Every button is reset first, to red, or gray for FailExtension, with white
                    // text. After that only the chosen leg is painted green.
                    var newBackColor = Color.Red;
                    if (b.Name == "FailExtension")
                        newBackColor = Color.Gray;

                    b.BackColor = newBackColor;
                    b.BackColor2 = newBackColor;
                    b.BackColor3 = newBackColor;
                    b.BackColor4 = newBackColor;
                    b.ForeColor = Color.White;


                }
                BtnToToggle.BackColor = Color.Green;
                BtnToToggle.BackColor2 = Color.Green;
                BtnToToggle.BackColor3 = Color.Green;
                BtnToToggle.BackColor4 = Color.Green;


            }
        }

        /// <summary>
        /// Applies a reachability change. Queue member buttons for the extension are recoloured
        /// first, and GetExtensionStatusColor can still override ONLINE or OFFLINE with the DND or
        /// pause lists or the mobile rule. Then the component's state and colours, its own member
        /// buttons and its tooltip are updated.
        /// </summary>
        internal void HandleReachable(ReachableEventArgs e)
        {
            var queueMembers = GetQueueMembersByMember(e.Extension);
            foreach (var member in queueMembers)
            {
                UpdateMember(member, e.Extension, e.isOn ? MemberStatus.ONLINE : MemberStatus.OFFLINE);
            }

            // Without a component, the panels still repaint so the member button changes above
            // become visible.
            var UctlToSet = findExtension(e.Extension, true, true, false);
            if (UctlToSet is null)
            {
                // invalidate panels to be sure members are updated
                activePanel.Invalidate();
                pnlUnused.Invalidate();
                return;
            }
            if (e.isOn == true)
            {
                UctlToSet.State = DLLUctlNew.State.Normal;
                UctlToSet.BackColor = Color.LightSteelBlue;
                UctlToSet.CaptionBackColor = Color.Khaki;
                UctlToSet.CaptionForeColor = Color.Black;

                // Efter detta ska alla buttons som är queueMembers uppdateras
                foreach (var btn in GetQueueMemberButton(UctlToSet))
                {
                    UpdateMember(btn, e.Extension, MemberStatus.ONLINE);
                }
            }
            else
            {
                UctlToSet.State = DLLUctlNew.State.noConnection;
                UctlToSet.BackColor = Color.LightGoldenrodYellow;
                UctlToSet.CaptionBackColor = Color.LightGray;
                UctlToSet.CaptionForeColor = Color.Black;


                // Efter detta ska alla buttons som är queueMembers uppdateras
                foreach (var btn in GetQueueMemberButton(UctlToSet))
                {
                    UpdateMember(btn, e.Extension, MemberStatus.OFFLINE);
                }
            }

            setToolTipPbx(UctlToSet);
            // invalidate panels
            activePanel.Invalidate();
            pnlUnused.Invalidate();
        }

        /// <summary>
        /// When the event is for the extension in My.Settings MyExtension, its internal IP is
        /// stored in myIpnumber. A found component that already has a Connect item gets that item
        /// shown, with the address in its text, and its tooltip updated.
        /// </summary>
        internal void ExtensionInfo(ExtensionInfoEventArgs e)
        {
            string Number = e.Extension;
            var xIntIpAddress = e.IntIPaddress;
            if ((Number ?? "") == (My.Settings.Default.MyExtension ?? ""))
                myIpnumber = xIntIpAddress;
            var UctlToSet = findExtension(Number, true, false, false);
            if (UctlToSet is not null && UctlToSet.CntxMenu is not null 
                && UctlToSet.CntxMenu.MenuItems.ContainsKey("Connect"))
            {
                UctlToSet.CntxMenu.MenuItems["Connect"].Visible = true;
                UctlToSet.CntxMenu.MenuItems["Connect"].Text = Tr("Connect to: ") + xIntIpAddress;
                setToolTip(UctlToSet, e);
            }
        }

        /// <summary>
        /// The isConnected guard makes this act once per connection: repeated calls do nothing
        /// until something sets isConnected to true again. Each time it acts, it shows a popup,
        /// beeps, and appends a new line to the pnlUnused tooltip, so the tooltip collects a
        /// running list of disconnect times.
        /// </summary>
        internal void ConnectionLost()
        {
            if (this.isConnected)
            {
                this.isConnected = false;
                ShowPopup(Tr("Virtual PBX"), Tr("Connection Lost. Will attempt to connect when connection is established again"), 25);
                My.MyProject.Computer.Audio.PlaySystemSound(SystemSounds.Beep);
                // The first call appends a line break and the second appends the current time and
                // " Closed", so each disconnect gets its own line.
                ToolTip1.SetToolTip(this.pnlUnused, ToolTip1.GetToolTip(this.pnlUnused) + Constants.vbCrLf);

                ToolTip1.SetToolTip(this.pnlUnused, ToolTip1.GetToolTip(this.pnlUnused) + Conversions.ToString(DateTime.Now) + " Closed");
            }
        }
    }
}
