using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DLLUctlNew;
using jalvoTra;
using jalvoTra.Classes;
using SwitchBox.Presentation;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Translations;
using WebOrderModel;

namespace VirtualPBXNew
{
    partial class frmIncoming : VpbxStart
    {
        #region --- Variables ---
        /// <summary>
        /// Starts true and is cleared only at the end of frmIncoming_Shown, after the first panel
        /// build and the Paint hook. While it is true, OnCommand turns down "Connect to PBX" and
        /// returns false.
        /// </summary>
        private bool isShown = true;
        /// <summary>
        /// Set false by startProgramIncoming while it resets the two filter combos and runs
        /// StartProgram, and set back to true right afterwards. It therefore reads false only
        /// during that start-up pass.
        /// </summary>
        private bool isComboDDIActive = true;
        /// <summary>
        /// Source rows of every control built through CreateNextUctlPbx, keyed by the control's
        /// Type, with one list per type. PBXFilter clears it at the start of each filtered rebuild
        /// and later reads its "PageGroups" entry to learn which page groups the filtered walk
        /// reached. A type gets a key the first time a control of that type is recorded.
        /// </summary>
        private Dictionary<string, List<DataRow>> filterPbxItemList = new Dictionary<string, List<DataRow>>();
        #endregion


        #region --- frmIncoming ---
        public frmIncoming()
        {
            // InitializeComponent sets the client size and wires the Load, Shown, Leave, Enter and
            // GotFocus handlers in this file. If it did not run here, none of those handlers would
            // ever fire.
            InitializeComponent();
        }
        /// <summary>
        /// The base class decides whether the form may close. Only when it agrees are the panel
        /// controls cleaned with MakeClean and the Paint handler from frmIncoming_Shown removed. A
        /// failure during that cleanup is only reported through Helper.ShowException, so the method
        /// still returns true and the close goes ahead.
        /// </summary>
        public override bool FormClosing()
        {
            if (base.FormClosing())
            {
                try
                {
                    MakeClean();
                    // Matches the subscription made in frmIncoming_Shown. Removing it drops the
                    // panel's reference to this form's Event_PanelsPaint handler, so the closing
                    // form no longer receives its Paint calls.
                    PanelRad.Paint -= Event_PanelsPaint;
                }
                catch (Exception ex)
                {
                    Helper.ShowException(ex);

                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs before the form is first shown. It marks the shared state as the incoming panel,
        /// builds the ribbon buttons, and stores the active panel's current width in
        /// ActivePanelOldWidth.
        /// </summary>
        private void frmIncoming_Load(object sender, EventArgs e)
        {
            IsIncomingPanel = true;
            RibbonButtons();
            ActivePanelOldWidth = activePanel.Width;
        }
        /// <summary>
        /// Checks the operating system before anything is built. It then loads the panel with no
        /// filter, hooks panel painting, and finally clears isShown, so ribbon connect commands are
        /// refused until all of these steps have completed.
        /// </summary>
        private void frmIncoming_Shown(object sender, EventArgs e)
        {
            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            int v1 = os.Version.Major;
            int v2 = os.Version.Minor;

            // Only NT platform version 6.1 is matched. That is Windows 7, so the message's Windows
            // 8 wording fits it, while 6.0 or 6.2, for example, pass this check unchanged.
            if (pid == PlatformID.Win32NT && v1 == 6 && v2 == 1)
            {
                MessageBox.Show("The current version of your operativsystem is not supported. You must have Windows 8 or newer!", "WARNING !", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Close returns to this handler, so the start-up steps below still run after the
                // close has been requested.
                this.Close();
            }
            startProgramIncoming();
            // The Paint handler is attached only after the first build; FormClosing detaches it
            // again.
            PanelRad.Paint += Event_PanelsPaint;
            // From this point on, OnCommand accepts "Connect to PBX".
            isShown = false;
        }
        /// <summary>
        /// Dispatches a ribbon command by its Name to the matching click handler, always passing
        /// null for sender and args. Names that are recognised but have an empty branch (LCR, Auto
        /// Get Config, Settings) do nothing, and so does a name that matches no branch. Apart from
        /// a refused "Connect to PBX", every path ends in the shared tail, which returns true.
        /// </summary>
        public override bool OnCommand(MyjalvoTraRibbon command)
        {
            var buttonName = command.Name;
            // isCreate is true while the chosen handler runs and is cleared again in the shared
            // tail below.
            isCreate = true;

            // Connect and Disconnect act only when their ribbon toggle is already on and the
            // rmiConnectToPBX menu item exists. Both call the same rmiConnectToPBX_Click, with
            // IsChecked set to true or false just before the call. MakeComponents also reads that
            // IsChecked value to decide whether to start the listener.
            if (buttonName == "Connect" && btnConnect.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On && rmiConnectToPBX != null)
            {
                rmiConnectToPBX.IsChecked = true;
                rmiConnectToPBX_Click(null, null);
            }
            else if (buttonName == "Disconnect" && btnDisconnect.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On && rmiConnectToPBX != null)
            {
                rmiConnectToPBX.IsChecked = false;
                rmiConnectToPBX_Click(null, null);
            }

            else if (buttonName == "DDI")
            {
                rmiDDI_Click(null, null); //exe: DDI
            }
            else if (buttonName == "Extension")
            {
                rmiExtension_Click(null, null); //exe: Extension
            }
            else if (buttonName == "Mobile")
            {
                rmiMobile_Click(null, null); //exe: Mobile
            }
            else if (buttonName == "External Phone")
            {
                rmiExternalPhone_Click(null, null); //exe: External Phone
            }
            else if (buttonName == "Queue")
            {
                rmiQueue_Click(null, null); //exe: Queue
            }
            else if (buttonName == "Opening Hour")
            {
                rmiOpeningHour_Click(null, null); //exe: Opening Hour
            }
            else if (buttonName == "IVR")
            {
                rmiIVR_Click(null, null); //exe: IVR
            }
            else if (buttonName == "Date")
            {
                rmiDate_Click(null, null); //exe: Date
            }
            else if (buttonName == "Fax")
            {
                rmiFax_Click(null, null); //exe: Fax
            }
            else if (buttonName == "Page Group")
            {
                rmiPageGroup_Click(null, null); //exe: Page Group
            }
            else if (buttonName == "Voicemail")
            {
                rmiVoicemail_Click(null, null); //exe: Voicemail
            }
            else if (buttonName == "Message")
            {
                rmiMessage_Click(null, null); //exe: Message
            }
            else if (buttonName == "MeetMe")
            {
                rmiMeetMe_Click(null, null); //exe: MeetMe
            }
            else if (buttonName == "Disa")
            {
                rmiDISA_Click(null, null); //exe: DISA
            }
            else if (buttonName == "ICR")
            {
                rmiICR_Click(null, null); //exe: ICR
            }
            else if (buttonName == "LCR")
            { }
            else if (buttonName == "Simulation")
            {
                btnSimulation_Click(null, null); //exe: Simulation
            }
            else if (buttonName == "Keys Mail")
            {
                rBtnExtPrint_Click(null, null); //exe: Print/Mail
            }
            else if (buttonName == "Save Setup")
            {
                SaveSetup_Click(null, null); //exe: save setup
            }
            else if (buttonName == "Connect to PBX")
            {
                // While the Shown handler has not yet finished, the command is refused with false,
                // so no connection can start before the first panel build.
                if (isShown)
                    return false;

                rmiConnectToPBX_Click(null, null); //exe: connect to pbx
            }
            else if (buttonName == "Auto Get Config")
            { }
            else
            {
                // The remaining commands are matched in a second, nested chain. Settings matches
                // but runs nothing, and any name missing from both chains falls through with no
                // effect.
                if (buttonName == "Get Setup")
                    GetSetup_Click(null, null);
                else if (buttonName == "Download Soft Phone")
                    DownloadSoftPhone_Click(null, null);
                else if (buttonName == "Create Demo PBX")
                    CreateDemoPBX_Click(null, null);
                else if (buttonName == "Speed Dials")
                    rmiSpeedDials_Click(null, null);
                else if (buttonName == "Configure Function Keys")
                    rmiConfigureFunctionKeys_Click(null, null);
                else if (buttonName == "Export Function Keys")
                    rmiExportFunctionKeys_Click(null, null);
                else if (buttonName == "Settings")
                { }
                else if (buttonName == "Get Phone Number")
                    GetPhoneNumber_Click(null, null);
                else if (buttonName == "Queue Call Back")
                    QueueCallBack_Click(null, null);
                else if (buttonName == "Call Back")
                    CallBack_Click(null, null);
                else if (buttonName == "Say Number")
                    SayNumber_Click(null, null);
                else if (buttonName == "Announcement")
                    Announcements_Click(null, null);
                else if (buttonName == "Read Number")
                    ReadNumber_Click(null, null);
                else if (buttonName == "URL Call")
                    URLCall_Click(null, null);
                else if (buttonName == "Decision")
                    Decision_Click(null, null);
                else if (buttonName == "Set Variable")
                    SetVariable_Click(null, null);
                else if (buttonName == "Switch")
                    Switch_Click(null, null);
                else if (buttonName == "Calendars")
                    Calendars_Click(null, null);
                else if (buttonName == "Music On Hold")
                    MusicOnHold_Click(null, null);
                else if (buttonName == "Ringtone")
                    Ringtone_Click(null, null);
                else if (buttonName == "Connect to Router")
                    rmiConnectToRouter_Click(null, null);
                
                else if (buttonName == "Capture Screenshot")
                    BtnCaptureScreenshot_Click(null, null);
                else if (buttonName == "Switch Box")
                    SwitchBox_Click(null, null);
            }
            // Shared tail for every command except a refused "Connect to PBX". It clears isCreate,
            // gives focus to the form and invalidates the active panel so that new or changed
            // controls are repainted.
            isCreate = false;
            Focus();
            activePanel.Invalidate();
            return true;
        }
        #endregion
        #region --- Start ---
        /// <summary>
        /// Starts the first build under a wait cursor, with both filter combos set to index 0.
        /// MakeComponents and PBXFilter treat index 0 as "no filter", so StartProgram runs with
        /// Refresh over the whole configuration.
        /// </summary>
        private void startProgramIncoming()
        {
            // Held false across the combo resets and StartProgram, then set back to true two lines
            // before the method ends.
            isComboDDIActive = false;
            this.Cursor = Cursors.WaitCursor;
            // Setting both indexes to 0 first means the Refresh path below cannot take the
            // filtered branch in MakeComponents.
            rCmbDDI.SelectedIndex = 0;
            cmbCompanyLocation.SelectedIndex = 0;
            StartProgram(ActionType.Refresh);

            isComboDDIActive = true;
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Rebuilds only the part of the call flow that can be reached from DDI rows matching the
        /// selected DDI and/or location. Each matching DDI row becomes a control through
        /// CreateNextUctlPbx, and CreateUctlPbx then follows that control's button targets.
        /// Page-group members are attached afterwards, and only to page groups this walk created.
        /// The method returns false when no DDI row matches, and MakeComponents then stops before
        /// linking and drawing.
        /// </summary>
        private bool PBXFilter()
        {
            filterPbxItemList.Clear();

            DataRow[] dataRows = null;
            var pageMembers = new Microsoft.VisualBasic.Collection();
            // Index 0 in either combo means no filter for that combo, and the three branches build
            // a DataTable.Select expression from whichever combos are above 0. For example, DDI
            // 12345 with location value 3 gives DDI = '12345' AND LocationID = 3. The DDI is
            // quoted as a string literal, while the location value is inserted as a bare number.
            if (rCmbDDI.SelectedIndex > 0 && cmbCompanyLocation.SelectedIndex > 0)
            {
                dataRows = dsIPManager.Tables["DDI"].Select("DDI = '" + rCmbDDI.SelectedItem.ToString() + "' AND LocationID = " + cmbCompanyLocation.SelectedValue?.ToString());
            }
            else if (rCmbDDI.SelectedIndex > 0)
            {
                dataRows = dsIPManager.Tables["DDI"].Select("DDI = '" + rCmbDDI.SelectedItem.ToString() + "'");
            }
            else if (cmbCompanyLocation.SelectedIndex > 0)
            {
                dataRows = dsIPManager.Tables["DDI"].Select("LocationID = " + cmbCompanyLocation.SelectedValue?.ToString());
            }


            // MakeComponents, the only caller in this file, calls this method only when at least
            // one combo index is above 0. One of the three branches above has therefore assigned
            // dataRows.
            if (dataRows.Count() > 0)
            {
                foreach (DataRow row in dataRows)
                {
                    // Each matched row is passed as a one-element array because CreateNextUctlPbx
                    // takes an array, which it needs for switch boxes. The new control's
                    // PropertyDataset then seeds the recursive walk through its Buttons table.
                    var ddi = CreateNextUctlPbx(new DataRow[] { row });
                    CreateUctlPbx(ddi.PropertyDataset);
                }

                // Every member row becomes a control: an existing one found by findExtension, or
                // else a new external-phone control for that number. The member is then tagged
                // with the control of each page group in filterPbxItemList["PageGroups"] whose ID
                // matches its PageGroupID, and it is queued once per match. When several groups
                // match, the Tag ends up pointing at the last one.
                foreach (DataRow item in dsIPManager.Tables["PageGroupMembers"].Rows)
                {
                    var pageMember = findExtension(Convert.ToString(item["Extension"]), true, false, false);
                    if (pageMember == null)
                    {
                        pageMember = CreateExternalPhoneControl(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(item["Extension"]));
                    }
                    // If the walk reached no page group, no member is queued. Any external-phone
                    // control already created for a member above still remains.
                    if (filterPbxItemList.ContainsKey("PageGroups"))
                    {
                        foreach (DataRow pageGroup in filterPbxItemList["PageGroups"])
                        {
                            if (Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectEqual(pageGroup["ID"], item["PageGroupID"], false))
                            {
                                var associatedContainer = findExtension(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(pageGroup["Extension"]), true, false, false);
                                if (pageGroup != null)
                                {
                                    pageMember.Tag = associatedContainer;
                                    pageMembers.Add(pageMember);
                                }
                            }
                        }
                    }
                }

                // Members are added to their groups only after every lookup has finished. Each
                // member is passed as the sender, its Tag already points at the group control, and
                // its own extension is the third argument.
                foreach (PBXComponent item in pageMembers)
                    Event_PageGroupMemberBtnAdd(item, new EventArgs(), item.Extension);

                return true;
            }
            return false;
        }
        /// <summary>
        /// Walks the routing graph from one control's Buttons table. For each button whose target
        /// extension has no control yet, it builds the target from its source row found by
        /// GetNextDataRow and then recurses into that new control's buttons. A target that has no
        /// source row but is not blank becomes an external-phone control instead. Because
        /// findExtension is checked first, a target it already reports is neither rebuilt nor
        /// walked again.
        /// </summary>
        internal void CreateUctlPbx(DataSet dataSet)
        {
            foreach (DataRow uctldataset in dataSet.Tables["Buttons"].Rows)
            {
                // Blank targets are skipped here: a DBNull cell prints as an empty string.
                if (!string.IsNullOrEmpty(uctldataset["Extension"].ToString()))
                {
                    object extNumber = uctldataset["Extension"];
                    // The findExtension check comes before any building. That ordering is what
                    // keeps a target reached from two different buttons from getting a second
                    // control.
                    if (extNumber != null && findExtension(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(extNumber), true, true, false) == null)
                    {
                        DataRow[] dataRows = GetNextDataRow(extNumber);
                        if (dataRows != null && dataRows.Count() > 0)
                        {
                            var ddi = CreateNextUctlPbx(dataRows);
                            // CreateNextUctlPbx returns null for a deleted row or for a table name
                            // it does not know, and the walk then stops at this button.
                            if (ddi != null)
                            {
                                CreateUctlPbx(ddi.PropertyDataset);
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(extNumber)))
                        {
                            CreateExternalPhoneControl(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(extNumber));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks a builder by the name of the table that the first row belongs to, so one
        /// dispatcher serves every kind of target that CreateUctlPbx can reach. Only the SwitchBox
        /// case uses more than rows[0], because a switch box spans several rows that share one
        /// extension. A deleted first row yields null before the switch is reached.
        /// </summary>
        internal override PBXComponentNAS CreateNextUctlPbx(DataRow[] rows)
        {
            // The caller must pass at least one row. Every other case reads only this first row.
            var row = rows[0];
            if (row.RowState == DataRowState.Deleted)
            {
                return null;
            }

            PBXComponentNAS returnValue = null;
            // A table name that matches no case, including a null name mapped to the empty string,
            // leaves returnValue null, and nothing is recorded.
            switch (row.Table.TableName ?? "")
            {
                case "DDI":
                    returnValue = CreateDDIcontrolPbx(row);
                    break;

                case "SIPExtensions":
                    returnValue = CreateSIPExtensionControlPbx(row);
                    break;

                case "DISA":
                    returnValue = CreateDISAControl(row);
                    break;

                case "CallBack":
                    returnValue = CreateCallBackControl(row);
                    break;

                case "PageGroups":
                    returnValue = CreatePageGroupsControl(row);
                    break;

                case "Queues":
                    returnValue = CreateQueueControlPbx(row);
                    break;

                case "MobileNumbers":
                    returnValue = CreateMobileNumbersControlPbx(row);
                    break;

                case "Faxes":
                    returnValue = CreateFaxesControl(row);
                    break;

                case "IVR":
                    // IVR rows without buttons (IVRhasBtn false) are built with the flag set to
                    // true. rmiMessage_Click passes the same flag when it creates a new message.
                    returnValue = CreateIVRControlPbx(row, !IVRhasBtn(row));
                    break;

                case "GetPhone":
                    returnValue = CreateGetPhoneControl(row);
                    break;

                case "QueueCallBack":
                    returnValue = CreateQueueCallBackControl(row);
                    break;

                case "Meetme":
                    returnValue = CreateMeetMeControl(row);
                    break;

                case "ICR":
                    // ICR, Decisions, Dates and OpeningHours all go through MakeMultiComponents,
                    // each with the column that links one of its rows to the next.
                    returnValue = MakeMultiComponents(row, "ICR", "FailExtension");
                    break;

                case "ReadNumbers":
                    returnValue = CreateReadNumbersControl(row);
                    break;

                case "SayNumbers":
                    returnValue = CreateSayNumbersControl(row);
                    break;

                case "Announcements":
                    returnValue = CreateAnnouncementsControl(row);
                    break;

                case "URLcalls":
                    returnValue = CreateURLcallsControl(row);
                    break;

                case "Decisions":
                    returnValue = MakeMultiComponents(row, "Decisions", "FailExtension");
                    break;

                case "SetVariables":
                    returnValue = CreateSetVariablesControl(row);
                    break;

                case "Voicemails":
                    returnValue = CreateVoicemailControl(row);
                    break;

                case "Switches":
                    returnValue = CreateSwitchesControl(row);
                    break;

                case "Calendars":
                    returnValue = CreateCalendarscontrol(row);
                    break;

                case "Moh":
                    returnValue = CreateMohcontrol(row);
                    break;

                case "Ringtones":
                    returnValue = CreateRingtonecontrol(row);
                    break;

                case "Dates":
                    returnValue = MakeMultiComponents(row, "Dates", "OutsideDatesExtension");
                    break;

                case "OpeningHours":
                    returnValue = MakeMultiComponents(row, "OpeningHours", "OutsideHoursExtension");
                    break;

                case "SwitchBox":
                    // The whole array is converted to a list here, so every row that shares the
                    // switch-box extension becomes part of one control.
                    returnValue = CreateSwitchBoxControl(rows.ToList());
                    break;
            }

            // Every non-null result is recorded under its Type. PBXFilter later reads these lists,
            // for example to find the page groups that were reached.
            if (returnValue != null)
            {
                if (!filterPbxItemList.ContainsKey(returnValue.Type))
                {
                    filterPbxItemList.Add(returnValue.Type, new List<DataRow>());
                }
                filterPbxItemList[returnValue.Type].Add(row);
            }

            return returnValue;
        }



        /// <summary>
        /// Builds the chain that starts at one row and returns the control for its head. The row is
        /// linked through outsidecolumn to further rows of the same table, following the rules in
        /// AddDecisionComponent and its two variants. The control list keeps only components that
        /// are not marked as children, so index 0 is the first head found. The method returns null
        /// when no head remains.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS MakeMultiComponents(DataRow row, string table, string outsidecolumn)
        {
            // Any table other than Decisions and ICR is treated as a date-style table; Dates and
            // OpeningHours both take that path.
            if (table == "Decisions")
            {
                var hMultiComponents = new Dictionary<int, MultiDecisionComponent>();
                AddDecisionComponent(row, hMultiComponents, table, outsidecolumn);
                var decisionComponents = CreateDecisionControlList(hMultiComponents, table, outsidecolumn);
                if (decisionComponents.Count > 0)
                {
                    return decisionComponents[0];
                }
            }
            else if (table == "ICR")
            {
                var hMultiComponents = new Dictionary<int, MultiICRComponent>();
                AddICRComponent(row, hMultiComponents, table, outsidecolumn);
                var ICRComponents = CreateICRControlList(hMultiComponents, table, outsidecolumn);
                if (ICRComponents.Count > 0)
                {
                    return ICRComponents[0];
                }
            }
            else
            {
                var hMultiComponents = new Dictionary<int, MultiDateComponent>();
                AddDateComponent(row, hMultiComponents, table, outsidecolumn);
                var dateComponents = CreateDatesControlList(hMultiComponents, table, outsidecolumn);
                if (dateComponents.Count > 0)
                {
                    return dateComponents[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a control for every row of each table listed below, after resetting insertIndex.
        /// The order matters where a later step depends on earlier results: MakeMobileNumbers skips
        /// rows whose extension ExtensionIsCreated already reports, and MakeDDI runs after all the
        /// targets it can point to. Page-group members are attached only once every control exists.
        /// </summary>
        private void pbxAllItems()
        {

            // insertIndex is reset before the first builder runs, so the builders start from index
            // 0.
            insertIndex = 0;
            MakeDecisions();
            MakeSetVariables();
            MakeIVR();
            MakeQueues();
            MakeDates();
            MakeOpeningHours();
            MakeFaxes();
            MakeGetPhone();
            MakeQueueCallBack();
            MakeMeetMe();
            MakeCallBack();
            MakeDISA();
            MakePageGroups();
            MakeReadNumbers();
            MakeSayNumbers();
            MakeAnnouncements();
            MakeURLcalls();
            MakeVoicemails();
            MakeSwitches();
            MakeSwitchBoxes();
            MakeCalendars();
            MakeMoh();
            MakeRingtone();
            MakeSpeedDials();
            MakeICR();
            MakeMobileNumbers();
            MakeSIPExtensions();
            // DDI controls are built last among the row tables, and ISolateMultiComponents runs
            // after them.
            MakeDDI();
            ISolateMultiComponents();

            // Each member is resolved to a control, creating an external-phone control when
            // findExtension finds none. Unlike PBXFilter, this loop checks every PageGroups row
            // and adds the member to each matching group right away. The member's Tag is set to
            // that group's control just before each add.
            foreach (DataRow item in dsIPManager.Tables["PageGroupMembers"].Rows)
            {
                var pageMember = findExtension(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(item["Extension"]), true, false, false);
                if (pageMember == null)
                {
                    pageMember = CreateExternalPhoneControl(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(item["Extension"]));
                }
                foreach (DataRow pageGroup in dsIPManager.Tables["PageGroups"].Rows)
                {
                    // ConditionalCompareObjectEqual compares the two cells the way VB's = operator
                    // does, so an ID and a PageGroupID held as different numeric types still
                    // compare by value.
                    if ((bool)Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectEqual(pageGroup["ID"], item["PageGroupID"], false))
                    {
                        var associatedContainer = findExtension(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(pageGroup["Extension"]), true, false, false);
                        if (pageGroup != null)
                        {
                            pageMember.Tag = associatedContainer;
                            Event_PageGroupMemberBtnAdd(pageMember, new EventArgs(), pageMember.Extension);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the panel. With Refresh and a DDI or location chosen, only the filtered part is
        /// built through PBXFilter; if nothing matches, the method returns right after MakeClean,
        /// without linking, drawing or clearing change flags. In every other case, the
        /// created-control, unused-control and target lists are cleared and everything is built.
        /// Both paths then link the controls, start the listener when connected, rebuild the
        /// control tree and mark everything as unchanged.
        /// </summary>
        internal override void MakeComponents(ActionType refreshType = ActionType.Refresh)
        {
            insertIndex = 0;
            MakeClean();
            PanelRad.Visible = true;
            
            // Only Refresh combined with an active combo takes the filtered branch. Any other
            // refresh type rebuilds everything, even when a filter is selected.
            if (refreshType == ActionType.Refresh && (rCmbDDI.SelectedIndex > 0 || cmbCompanyLocation.SelectedIndex > 0))
            {
                if (!PBXFilter())
                {
                    return;
                }
            }
            else
            {
                // These three lists are cleared only on the full path; the filtered path adds to
                // them without clearing first.
                CreatedPbxControls.Clear();
                CreatedUnusedPbxControls.Clear();
                TargetExtensionList.Clear();
                pbxAllItems();
            }
            
            // linkUctl runs only after every control exists, on both paths.
            linkUctl();
            isStarting = false;

            if (rmiConnectToPBX.IsChecked)
            {
                StartListener();
            }
            // isStarting was set false just above, so MakePbxControlTree runs on every pass that
            // gets this far.
            if (!isStarting)
            {
                MakePbxControlTree();
            }

            pStart = pEnd;
            PanelRad.Invalidate();

            // Both the panel flag and each control's own flag are cleared last, so a freshly built
            // panel counts as unchanged. The new-item handlers further down set these flags back
            // to true.
            panelHasChanges = false;
            SetlHasChangesToFalseForAllUcts();
            PanelRad.Visible = true;
        }

        /// <summary>
        /// Builds DDI controls in DDI order, using only rows with an ID above 0 and skipping
        /// deleted rows. Rows that share the same Extension and UnavailExtension pair are folded
        /// into one multi-DDI control by GroupDDI, and the rest get single controls. Example: DDIs
        /// 111 and 222 both route to 200 with unavailable 300, while 333 routes to 201/300. Row 111
        /// finds a partner, so one combo control holds 111 and 222 and the pair is recorded. Row
        /// 222 then matches that recorded pair and is skipped, and 333 gets a single control. The
        /// method always returns true.
        /// </summary>
        public bool MakeDDI()
        {
            // The ID filter leaves out rows whose ID is 0 or negative.
            var queuesDrs = dsIPManager.Tables["DDI"].Select("ID > 0");
            var dataRows = queuesDrs;
            var group = new Group();
            group.Type = "DDI";
            GroupList.Add(group);
            // Sorting by DDI decides which row of a shared pair comes first and becomes the row
            // the multi control is built from.
            foreach (DataRow DDIrow in dataRows.OrderBy(r => r["DDI"]))
            {
                // Deleted rows can still appear in the Select result, so they are skipped here.
                if (DDIrow.RowState == DataRowState.Deleted)
                    continue;

                // If this row's routing pair already has a string or combo group item, it is skipped,
                // so each group made by GroupDDI is drawn only once.
                bool exists = group.Items.Any(p => (p.Type == GroupItem.GroupType.String || p.Type == GroupItem.GroupType.Combo) &&
                                              p.FilterItems["Extension"].Equals(DDIrow["Extension"]) &&
                                              p.FilterItems["UnavailExtension"].Equals(DDIrow["UnavailExtension"]));

                if (exists)
                    continue;

                if (GroupDDI(DDIrow, dataRows))
                    continue;


                CreateDDIcontrolPbx(DDIrow);

            }

            return true;

        }


        /// <summary>
        /// Collects every row in Rows with the same Extension and UnavailExtension as Row, sorted
        /// by DDI. With fewer than two matches it builds nothing and returns false. Otherwise it
        /// turns a control built from Row into a multi component, fills PropertList with one
        /// DataSet per distinct DDI string, and records the pair as a combo GroupItem in the first
        /// "DDI" group of GroupList, then returns true.
        /// </summary>
        public bool GroupDDI(DataRow Row, DataRow[] Rows)
        {
            // Equals on the boxed cells compares values of the same type, so two DBNull cells also
            // match. Rows with both targets empty therefore form a group too.
            var queries = Rows.Where(p => p["Extension"].Equals(Row["Extension"]) &&
                                     p["UnavailExtension"].Equals(Row["UnavailExtension"])).OrderBy(r => r["DDI"]).Select(p => p);
            // One match means Row has no partner; Row itself is always among its own matches.
            if (queries.Count() > 1)
            {
                var ctrl = CreateDDIcontrolPbx(Row);
                ctrl.ComponentType = ComponentType.MultiComponent;
                ((MultiDDINAS)ctrl.Controls[0]).ParentContainer = ctrl;
                // Items named MakeCall and CopyNumber are hidden and every other item is shown.
                // Those two came from the single-component menu that CreateDDIcontrolPbx attached
                // before the type was changed.
                foreach (var item in ctrl.CntxMenu.MenuItems)
                    ((MenuItem)item).Visible = (!((MenuItem)item).Name.Equals("MakeCall") && !((MenuItem)item).Name.Equals("CopyNumber"));
                ctrl.lblDescription = "";
                ctrl.MultiDDI.ISoLateButton.Text = Tr("isolate");
                ctrl.MultiDDI.ComboBox.NullText = Tr("Select") + " " + Tr("DDI");
                ctrl.MultiDDI.ISoLateButton.Click += ISoLateButton_Click;
                var ditem = new GroupItem();

                ditem.FilterItems["Extension"] = Row["Extension"];
                ditem.FilterItems["UnavailExtension"] = Row["UnavailExtension"];
                ditem.Type = GroupItem.GroupType.Combo;

                // The combo is bound to a copied table of the matching rows. The loop below builds
                // the per-DDI DataSets kept in PropertList.
                ctrl.MultiDDI.DataSource(queries.CopyToDataTable());

                foreach (var item in queries)
                {
                    if (item.RowState == DataRowState.Deleted)
                        continue;

                    // A DDI string seen a second time is kept only once, so PropertList and the
                    // group item's Rows list have no duplicates.
                    if (!ctrl.PropertList.ContainsKey(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(item["DDI"])))
                    {
                        ctrl.PropertList.Add(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(item["DDI"]), CreateDDIDataSet(item));
                        ditem.Rows.Add(item);
                    }
                }

                // First picks the earliest "DDI" group in GroupList to receive the new item.
                var group = GroupList.Where(p => p.Type == "DDI").First();
                group.Items.Add(ditem);
                return true;

            }
            return false;
        }

        /// <summary>
        /// Dates, OpeningHours, Decisions and ICR rows are linked through the named column rather
        /// than drawn one control per row; see MakeMultiComponent.
        /// </summary>
        public void MakeDates()
        {
            MakeMultiComponent("Dates", "OutsideDatesExtension");
        }
        public void MakeOpeningHours()
        {
            MakeMultiComponent("OpeningHours", "OutsideHoursExtension");
        }
        public void MakeDecisions()
        {
            MakeMultiComponent("Decisions", "FailExtension");
        }
        /// <summary>
        /// Builds one queue control per Queues row, in table order.
        /// </summary>
        public void MakeQueues()
        {
            var queuesDrs = dsIPManager.Tables["Queues"].Rows;
            foreach (DataRow row in queuesDrs)
            {
                CreateQueueControlPbx(row);
            }
        }
        public void MakeICR()
        {
            MakeMultiComponent("ICR", "FailExtension");
        }
        /// <summary>
        /// The second argument is true for IVR rows that have no buttons, as in CreateNextUctlPbx.
        /// </summary>
        public void MakeIVR()
        {
            var queuesDrs = dsIPManager.Tables["IVR"].Rows;
            foreach (DataRow row in queuesDrs)
            {
                CreateIVRControlPbx(row, !IVRhasBtn(row));
            }
        }
        public void MakeFaxes()
        {
            var queuesDrs = dsIPManager.Tables["Faxes"].Rows;
            foreach (DataRow row in queuesDrs)
            {
                CreateFaxesControl(row);
            }
        }
        public void MakeQueueCallBack()
        {
            var QueueCallBackDrs = dsIPManager.Tables["QueueCallBack"].Rows;
            foreach (DataRow row in QueueCallBackDrs)
            {
                CreateQueueCallBackControl(row);
            }
        }
        public void MakeGetPhone()
        {
            var GetPhoneDrs = dsIPManager.Tables["GetPhone"].Rows;
            foreach (DataRow row in GetPhoneDrs)
            {
                CreateGetPhoneControl(row);
            }
        }
        public void MakeMeetMe()
        {
            var MeetMeRows = dsIPManager.Tables["MeetMe"].Rows;
            foreach (DataRow row in MeetMeRows)
            {
                CreateMeetMeControl(row);
            }
        }
        public void MakeSIPExtensions()
        {
            var SIPExtensionsRows = dsIPManager.Tables["SIPExtensions"].Rows;
            foreach (DataRow row in SIPExtensionsRows)
            {
                CreateSIPExtensionControlPbx(row);
            }
        }
        /// <summary>
        /// A mobile row is skipped when ExtensionIsCreated already reports its extension, so a
        /// number that an earlier builder in pbxAllItems created does not get a second control.
        /// </summary>
        public void MakeMobileNumbers()
        {
            var MobileNumbersRows = dsIPManager.Tables["MobileNumbers"].Rows;
            foreach (DataRow row in MobileNumbersRows)
            {
                // The extension cell is converted with VB rules, so DBNull becomes an empty string
                // before the check.
                if (!ExtensionIsCreated(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(row["Extension"])))
                {
                    CreateMobileNumbersControlPbx(row);
                }
            }
        }
        public void MakeCallBack()
        {
            var CallBackRows = dsIPManager.Tables["CallBack"].Rows;
            foreach (DataRow row in CallBackRows)
            {
                CreateCallBackControl(row);
            }
        }
        public void MakeDISA()
        {
            var DISARows = dsIPManager.Tables["DISA"].Rows;
            foreach (DataRow row in DISARows)
            {
                CreateDISAControl(row);
            }
        }
        /// <summary>
        /// Gives every LCR row that has no Extension a group number, then builds one LCR control
        /// per distinct Extension value. The view is sorted by Extension and then OrderBy, so rows
        /// with a blank extension arrive in OrderBy order, and a missing OrderBy counts as 0. The
        /// counter starts at i = 0 with p = 1: a row whose OrderBy equals p reuses i, while a
        /// different OrderBy advances i and becomes the new p. Example: OrderBy 1, 1, 2 gives
        /// Extensions 0, 0, 1, while OrderBy 2, 2 gives 1, 1, because the first 2 already differs
        /// from the starting p.
        /// </summary>
        public void MakeLCR()
        {
            var LCRCol = new Microsoft.VisualBasic.Collection();
            var tmp = dsIPManager.Tables["LCR"].DefaultView;
            // Setting Sort on the table's DefaultView changes the order for every reader of that
            // view, not just for this method.
            tmp.Sort = "Extension, OrderBy";
            // i is the group number written into blank extensions and p is the OrderBy of the
            // current group, starting at 1.
            int i = 0, p = 1;
            foreach (DataRowView row in tmp)
            {
                if (string.IsNullOrEmpty(row["Extension"].ToString()))
                {
                    int o;
                    if (row["OrderBy"].Equals(DBNull.Value))
                    {
                        o = 0;
                    }
                    else
                    {
                        o = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(row["OrderBy"]);
                    }
                    if (p == o)
                    {
                        row["Extension"] = i;
                    }
                    else
                    {
                        p = o;
                        i += 1;
                        row["Extension"] = i;
                    }
                }
            }

            // The VB Collection is keyed by the extension text, so Contains filters out repeats.
            // Each distinct value therefore yields one control; for example, Extensions 0, 0, 1
            // give controls for 0 and 1.
            foreach (DataRow row in dsIPManager.Tables["LCR"].Rows)
            {
                if (!LCRCol.Contains(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(row["Extension"])))
                    LCRCol.Add(row["Extension"].ToString(), row["Extension"].ToString());
            }

            // Each key is converted to a double for CreateLCRControl, so every Extension must be
            // numeric text at this point.
            foreach (object ext in LCRCol)
            {
                CreateLCRControl(Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(ext));
            }
        }
        public void MakePageGroups()
        {
            var PageGroupRows = dsIPManager.Tables["PageGroups"].Rows;
            foreach (DataRow row in PageGroupRows)
            {
                CreatePageGroupsControl(row);
            }
        }
        public void MakeSayNumbers()
        {
            var SayNumbersRows = dsIPManager.Tables["SayNumbers"].Rows;
            foreach (DataRow row in SayNumbersRows)
            {
                CreateSayNumbersControl(row);
            }
        }
        public void MakeAnnouncements()
        {
            var AnnouncementsRows = dsIPManager.Tables["Announcements"].Rows;
            foreach (DataRow row in AnnouncementsRows)
            {
                CreateAnnouncementsControl(row);
            }
        }
        public void MakeReadNumbers()
        {
            var ReadNumbersRows = dsIPManager.Tables["ReadNumbers"].Rows;
            foreach (DataRow row in ReadNumbersRows)
            {
                CreateReadNumbersControl(row);
            }
        }
        public void MakeURLcalls()
        {
            var URLcallsRows = dsIPManager.Tables["URLcalls"].Rows;
            foreach (DataRow row in URLcallsRows)
            {
                CreateURLcallsControl(row);
            }
        }
        public void MakeSetVariables()
        {
            var SetVariablesRows = dsIPManager.Tables["SetVariables"].Rows;
            foreach (DataRow row in SetVariablesRows)
            {
                CreateSetVariablesControl(row);
            }
        }
        public void MakeVoicemails()
        {
            var VoicemailsRows = dsIPManager.Tables["Voicemails"].Rows;
            foreach (DataRow row in VoicemailsRows)
            {
                CreateVoicemailControl(row);
            }
        }
        public void MakeSwitches()
        {
            var SwitchesRows = dsIPManager.Tables["Switches"].Rows;
            foreach (DataRow row in SwitchesRows)
            {
                CreateSwitchesControl(row);
            }
        }
        /// <summary>
        /// Groups switch-box rows by their decimal Extension. Each group, which holds one row per
        /// numbered entry, becomes a single control.
        /// </summary>
        public void MakeSwitchBoxes()
        {
            // Field<decimal> requires Extension to be a non-null decimal column; the grouping key
            // is that value.
            var groups = dsIPManager.Tables["SwitchBox"].AsEnumerable()
                .GroupBy(row => row.Field<decimal>("Extension"))
                .Select(Group => new { Group, extension = Group.Key })
                .Select(b => new {b.extension, Rows = b.Group.ToList()});

            foreach (var group in groups)
                CreateSwitchBoxControl(group.Rows);
        }
        public void MakeCalendars()
        {
            var CalendarsRows = dsIPManager.Tables["Calendars"].Rows;
            foreach (DataRow row in CalendarsRows)
            {
                CreateCalendarscontrol(row);
            }
        }
        public void MakeMoh()
        {
            var MohRows = dsIPManager.Tables["Moh"].Rows;
            foreach (DataRow row in MohRows)
            {
                CreateMohcontrol(row);
            }
        }
        public void MakeRingtone()
        {
            var RingtoneRows = dsIPManager.Tables["Ringtones"].Rows;
            foreach (DataRow row in RingtoneRows)
            {
                CreateRingtonecontrol(row);
            }
        }
        public void MakeSpeedDials()
        {
            var SpeedDialRows = dsIPManager.Tables["SpeedDials"].Rows;
            foreach (DataRow row in SpeedDialRows)
            {
                CreateSpeedDialControl(row);
            }
        }
        /// <summary>
        /// Converts the row to the DDI DataSet layout and delegates to the DataSet overload, which
        /// builds the control and its menu.
        /// </summary>
        internal override DLLUctlNew.PBXComponentNAS CreateDDIcontrolPbx(DataRow DDIRow)
        {
            return CreateDDIcontrolPbx(CreateDDIDataSet(DDIRow));
        }
        /// <summary>
        /// Speed-dial controls carry only a type, an extension and two text parameters, Number and
        /// Name. With no Buttons rows, they route to nothing.
        /// </summary>
        internal DLLUctlNew.PBXComponentNAS CreateSpeedDialControl(DataRow SpeedDialRow)
        {
            var DataSet = makeDataset();
            DataRow row = default;
            row = DataSet.Tables["Properties"].NewRow();
            row["Type"] = "SpeedDial";
            row["Extension"] = SpeedDialRow["Extension"];
            DataSet.Tables["Properties"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = SpeedDialRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Number";
            row["Value"] = SpeedDialRow["Number"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = SpeedDialRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = SpeedDialRow["Name"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            return CreatePbxComponent(DataSet);
        }
        /// <summary>
        /// Builds the DDI control from an already-prepared DataSet. While the control is still a
        /// single component, its context menu is replaced by a new one holding only Make Call and
        /// Copy Number, each tagged with the control so its handler receives the DDI that was
        /// clicked.
        /// </summary>
        internal override DLLUctlNew.PBXComponentNAS CreateDDIcontrolPbx(DataSet DataSet)
        {
            var ctrl = CreatePbxComponent(DataSet);
            // Multi-DDI controls made by GroupDDI are converted only after this method returns, so
            // at this point they still get this menu. GroupDDI then hides these two items.
            if (ctrl.ComponentType == ComponentType.SingleComponent)
            {
                var CntxMenu = new ContextMenu();
                var menuItem = default(MenuItem);
                menuItem = new MenuItem(Tr("Make Call"), Event_MakeCall);
                menuItem.Name = "MakeCall";
                menuItem.Tag = ctrl;
                menuItem.Visible = true;
                CntxMenu.MenuItems.Add(menuItem);
                menuItem = new MenuItem(Tr("Copy Number"), Event_DDICopyNumber);
                menuItem.Name = "CopyNumber";
                menuItem.Tag = ctrl;
                menuItem.Visible = true;
                CntxMenu.MenuItems.Add(menuItem);
                ctrl.CntxMenu = CntxMenu;
            }

            return ctrl;

        }
        /// <summary>
        /// Maps one DDI row onto the three-table layout. It adds two Buttons rows for the normal
        /// and unavailable targets, each naming the source column its target came from, a
        /// Properties row whose Extension and Label are both the DDI number, and three parameters.
        /// GroupDDI also calls this method to keep one DataSet per DDI in PropertList.
        /// </summary>
        internal override DataSet CreateDDIDataSet(DataRow DDIRow)
        {
            var DataSet = makeDataset();
            DataRow row = default;

            // Each Buttons row holds the source row ID, a translated caption, the column the
            // target was read from, and the target extension. CreateUctlPbx later follows the
            // Extension cells of these rows.
            row = DataSet.Tables["Buttons"].NewRow();
            row["ID"] = DDIRow["ID"];
            row["Name"] = Tr("Incoming");
            row["ColumnName"] = "Extension";
            row["Extension"] = DDIRow["Extension"];
            DataSet.Tables["Buttons"].Rows.Add(row);
            row = DataSet.Tables["Buttons"].NewRow();
            row["ID"] = DDIRow["ID"];
            row["Name"] = Tr("Unavailable");
            row["ColumnName"] = "UnavailExtension";
            row["Extension"] = DDIRow["UnavailExtension"];
            DataSet.Tables["Buttons"].Rows.Add(row);
            // For a DDI, the Properties Extension is the DDI number itself, not an internal
            // extension.
            row = DataSet.Tables["Properties"].NewRow();
            row["Type"] = "DDI";
            row["Extension"] = DDIRow["DDI"];
            row["Label"] = DDIRow["DDI"];
            DataSet.Tables["Properties"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = DDIRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "DDI";
            row["Value"] = DDIRow["DDI"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = DDIRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "ShowName";
            row["Value"] = DDIRow["ShowName"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = DDIRow["ID"];
            row["Type"] = "chk";
            row["Name"] = "isDefaultTrunk";
            row["Value"] = DDIRow["isDefaultTrunk"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            return DataSet;
        }

        /// <summary>
        /// Queue controls get five routing buttons (unavailable, IVR, hangup, overflow and agent
        /// hangup) plus editable parameters. Strategy is a combo whose items come from
        /// queueStrategies. A New Queue Member item is appended to whatever menu CreatePbxComponent
        /// gave the control.
        /// </summary>
        internal override PBXComponentNAS CreateQueueControlPbx(DataRow QueuesRow)
        {
            var DataSet = makeDataset();
            DataRow row = default;
            row = DataSet.Tables["Properties"].NewRow();
            row["Type"] = "Queues";
            row["Extension"] = QueuesRow["Extension"];
            DataSet.Tables["Properties"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = QueuesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = QueuesRow["Name"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            //===========btns========================
            row = DataSet.Tables["Buttons"].NewRow();
            // The ColumnName values name the Queues columns these targets are read from, one
            // button per column.
            row["ID"] = QueuesRow["ID"];
            row["Name"] = Tr("Unavailable");
            row["ColumnName"] = "UnavailExtension";
            row["Extension"] = QueuesRow["UnavailExtension"];
            DataSet.Tables["Buttons"].Rows.Add(row);
            row = DataSet.Tables["Buttons"].NewRow();
            row["ID"] = QueuesRow["ID"];
            row["Name"] = Tr("IVR");
            row["ColumnName"] = "IVRExtension";
            row["Extension"] = QueuesRow["IVRExtension"];
            DataSet.Tables["Buttons"].Rows.Add(row);
            row = DataSet.Tables["Buttons"].NewRow();
            row["ID"] = QueuesRow["ID"];
            row["Name"] = Tr("Hangup");
            row["ColumnName"] = "Hangup";
            row["Extension"] = QueuesRow["Hangup"];
            DataSet.Tables["Buttons"].Rows.Add(row);

            row = DataSet.Tables["Buttons"].NewRow();
            row["ID"] = QueuesRow["ID"];
            row["Name"] = Tr("Overflow Extension");
            row["ColumnName"] = "OverflowExtension";
            row["Extension"] = QueuesRow["OverflowExtension"];
            DataSet.Tables["Buttons"].Rows.Add(row);
            row = DataSet.Tables["Buttons"].NewRow();
            row["ID"] = QueuesRow["ID"];
            row["Name"] = Tr("AgentHangup");
            row["ColumnName"] = "AgentHangup";
            row["Extension"] = QueuesRow["AgentHangup"];
            DataSet.Tables["Buttons"].Rows.Add(row);
            //============parms 
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = QueuesRow["ID"];
            row["Type"] = "chk";
            row["Name"] = "MusicOnHold";
            row["Value"] = QueuesRow["MusicOnHold"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            // For a "cmb" parameter, Items holds the choice list and Value holds the selected
            // entry.
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = QueuesRow["ID"];
            row["Type"] = "cmb";
            row["Items"] = queueStrategies;
            row["Name"] = "Strategy";
            // A DBNull strategy leaves Value unset. Otherwise the stored strategy name is
            // converted to its description before it is placed in the parameter.
            if (!QueuesRow["Strategy"].Equals(DBNull.Value))
            {
                row["Value"] = GetQueueStrategyDescFromName(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(QueuesRow["Strategy"]));
            }
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = QueuesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "ShowName";
            row["Value"] = QueuesRow["ShowName"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = QueuesRow["ID"];
            // "int" marks a whole-number parameter; rmiQueue_Click seeds new queue rows with
            // 10000.
            row["Type"] = "int";
            row["Name"] = "Timeout";
            row["Value"] = Microsoft.VisualBasic.Interaction.IIf(QueuesRow["Timeout"] != null, QueuesRow["Timeout"], 10000);
            DataSet.Tables["Parameters"].Rows.Add(row);

            // The control is built before the menu item is added, so the new item goes after the
            // ones CreatePbxComponent created.
            var ctrl = CreatePbxComponent(DataSet);
            var cntxMnu = ctrl.CntxMenu;
            MenuItem menuItem = new MenuItem(Tr("New Queue Member"), Event_QueueMemberBtnAdd);
            menuItem.Tag = ctrl;
            menuItem.Visible = true;
            cntxMnu.MenuItems.Add(menuItem);
            ctrl.CntxMenu = cntxMnu;
            return ctrl;
        }
        /// <summary>
        /// Fax controls have no routing buttons. Their three text parameters are copied directly
        /// from the row.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateFaxesControl(DataRow FaxesRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "Faxes";
            row["Extension"] = FaxesRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = FaxesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "EmailAddress";
            row["Value"] = FaxesRow["EmailAddress"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = FaxesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "CallerID";
            row["Value"] = FaxesRow["CallerID"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = FaxesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "FromName";
            row["Value"] = FaxesRow["FromName"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Get-phone controls carry only an email parameter and have no routing buttons.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateGetPhoneControl(DataRow getPhoneRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "GetPhone";
            row["Extension"] = getPhoneRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = getPhoneRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "EmailAddress";
            row["Value"] = getPhoneRow["EmailAddress"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Queue-callback controls carry only a Name parameter and have no routing buttons.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateQueueCallBackControl(DataRow QueueCallBackRow)
        {
            var DataSet = makeDataset();
            DataRow row = default;
            row = DataSet.Tables["Properties"].NewRow();
            row["Type"] = "QueueCallBack";
            row["Extension"] = QueueCallBackRow["Extension"];
            DataSet.Tables["Properties"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = QueueCallBackRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = QueueCallBackRow["Name"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            return CreatePbxComponent(DataSet);
        }
        /// <summary>
        /// Meet-me controls have a room password and a static-room check parameter, and no routing
        /// buttons.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateMeetMeControl(DataRow MeetmeRow)
        {
            var DataSet = makeDataset();
            DataRow row = default;
            row = DataSet.Tables["Properties"].NewRow();
            row["Type"] = "MeetMe";
            row["Extension"] = MeetmeRow["Extension"];
            DataSet.Tables["Properties"].Rows.Add(row);
            //================= Params=====
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = MeetmeRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Password";
            row["Value"] = MeetmeRow["Password"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = MeetmeRow["ID"];
            row["Type"] = "chk";
            row["Name"] = "UseStaticRoom";
            row["Value"] = MeetmeRow["UseStaticRoom"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            return CreatePbxComponent(DataSet);
        }
        /// <summary>
        /// Builds a SIP extension control with busy, unavailable and DND targets and the account
        /// parameters. It then adds menu items whose state depends on read-only access, and a
        /// Function Keys item whose handler depends on the phone maker.
        /// </summary>
        internal override PBXComponentNAS CreateSIPExtensionControlPbx(DataRow SIPExtensionsRow)
        {
            var DataSet = makeDataset();
            DataRow row = default;
            row = DataSet.Tables["Buttons"].NewRow();
            //===========btns========================
            row = DataSet.Tables["Buttons"].NewRow();
            row["ID"] = SIPExtensionsRow["ID"];
            row["Name"] = Tr("Busy");
            row["ColumnName"] = "BusyExtension";
            row["Extension"] = SIPExtensionsRow["BusyExtension"];
            DataSet.Tables["Buttons"].Rows.Add(row);
            row = DataSet.Tables["Buttons"].NewRow();
            row["ID"] = SIPExtensionsRow["ID"];
            row["Name"] = Tr("Unavailable");
            row["ColumnName"] = "UnavailExtension";
            row["Extension"] = SIPExtensionsRow["UnavailExtension"];
            DataSet.Tables["Buttons"].Rows.Add(row);
            row = DataSet.Tables["Buttons"].NewRow();
            row["ID"] = SIPExtensionsRow["ID"];
            row["Name"] = Tr("DND");
            row["ColumnName"] = "DNDExtension";
            row["Extension"] = SIPExtensionsRow["DNDExtension"];
            DataSet.Tables["Buttons"].Rows.Add(row);
            //============props 
            row = DataSet.Tables["Properties"].NewRow();
            row["Type"] = "SIPExtensions";
            row["Extension"] = SIPExtensionsRow["Extension"];
            DataSet.Tables["Properties"].Rows.Add(row);
            //============parms 
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = SIPExtensionsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = SIPExtensionsRow["Name"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = SIPExtensionsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Password";
            row["Value"] = SIPExtensionsRow["Password"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = SIPExtensionsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "EmailAddress";
            row["Value"] = SIPExtensionsRow["EmailAddress"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = SIPExtensionsRow["ID"];
            row["Type"] = "cmb";
            row["Name"] = "PhoneType";
            // The leading comma puts an empty entry first in the phone-type list, so an extension
            // can be left with no type.
            row["Items"] = "," + PhoneTypes;
            row["Value"] = SIPExtensionsRow["PhoneType"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = SIPExtensionsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "IPNumber";
            row["Value"] = SIPExtensionsRow["IPNumber"];
            DataSet.Tables["Parameters"].Rows.Add(row);
            row = DataSet.Tables["Parameters"].NewRow();
            row["ID"] = SIPExtensionsRow["ID"];
            row["Type"] = "num";
            row["Name"] = "Line";
            row["Min"] = "1";
            row["Max"] = "8";
            row["Value"] = SIPExtensionsRow["Line"];
            DataSet.Tables["Parameters"].Rows.Add(row);

            // The menu items below are added after CreatePbxComponent has built the control and
            // its base menu.
            var ctrl = CreatePbxComponent(DataSet);
            var cntxMnu = ctrl.CntxMenu;
            var menuItem = new MenuItem(Tr("DND"), Event_DND);
            menuItem.Tag = ctrl;
            menuItem.Name = "DND";
            menuItem.Checked = false;
            menuItem.Visible = true;
            // DND and PAUSE are disabled under read-only access, while DUAL and Connect stay
            // enabled either way.
            menuItem.Enabled = !ReadOnlyAccessControl.IsReadOnlyAccess();
            cntxMnu.MenuItems.Add(menuItem);
            menuItem = new MenuItem(Tr("PAUSE"), Event_Pause);
            menuItem.Tag = ctrl;
            menuItem.Name = "PAUSE";
            menuItem.Checked = false;
            menuItem.Visible = true;
            menuItem.Enabled = !ReadOnlyAccessControl.IsReadOnlyAccess();
            cntxMnu.MenuItems.Add(menuItem);
            menuItem = new MenuItem(Tr("DUAL"), Event_dual);
            menuItem.Tag = ctrl;
            menuItem.Name = "DUAL";
            menuItem.Checked = false;
            menuItem.Visible = true;
            cntxMnu.MenuItems.Add(menuItem);
            menuItem = new MenuItem(Tr("Connect to: "), Event_ConnectIP);
            menuItem.Tag = ctrl;
            menuItem.Name = "Connect";
            menuItem.Checked = false;
            menuItem.Visible = true;
            cntxMnu.MenuItems.Add(menuItem);

            // PhoneType is read back from the Parameters table that was just filled. A DBNull
            // value is replaced there with an empty string so that the string conversion and
            // lower-casing below get an empty type rather than a DBNull.
            var dataRowWithPhoneInfo = DataSet.Tables["Parameters"].Select("Name = 'PhoneType'");
            if (dataRowWithPhoneInfo[0]["Value"].Equals(DBNull.Value))
            {
                dataRowWithPhoneInfo[0]["Value"] = "";
            }
            var phoneType = dataRowWithPhoneInfo[0]["Value"].ToString().ToLower();
            var phoneProducer = GetPhoneProducer(phoneType);
            // A snom phone always gets the generic Function Keys item. Any other maker except
            // yealink gets it only when GetPhoneFunctionKeyCountOnly reports more than zero keys.
            // The item's Name is the lower-cased phone type.
            if (phoneProducer.IsEquals("snom") ||
                (!phoneProducer.IsEquals("snom") &&
                 !phoneProducer.IsEquals("yealink") &&
                 Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(this.GetPhoneFunctionKeyCountOnly(phoneType)) > 0))
            {
                menuItem = new MenuItem(Tr("Function Keys"), Event_FunctionKeys);
                menuItem.Tag = ctrl;
                menuItem.Name = dataRowWithPhoneInfo[0]["Value"].ToString().ToLower();
                menuItem.Checked = false;
                menuItem.Visible = true;
                cntxMnu.MenuItems.Add(menuItem);
            }
            else if (phoneProducer.IsEquals("yealink"))
            {
                // A yealink phone gets its own Function Keys handler, and this item's Name keeps
                // the phone type in its original case.
                menuItem = new MenuItem(Tr("Function Keys"), Event_FunctionKeys_Yealink);
                menuItem.Tag = ctrl;
                menuItem.Name = dataRowWithPhoneInfo[0]["Value"].ToString();
                menuItem.Checked = false;
                menuItem.Visible = true;
                cntxMnu.MenuItems.Add(menuItem);
            }

            // Only a type equal to gigasetn870 after lower-casing gets the handset-registration
            // item, in addition to any Function Keys item.
            if (phoneType == "gigasetn870")
            {
                menuItem = new MenuItem(Tr("Active Handset Registration"), Event_ActiveHandsetRegistration);
                menuItem.Tag = ctrl;
                menuItem.Name = dataRowWithPhoneInfo[0]["Value"].ToString();
                menuItem.Checked = false;
                menuItem.Visible = true;
                cntxMnu.MenuItems.Add(menuItem);
            }

            return ctrl;
        }
        /// <summary>
        /// Builds every chain for one table. Each row is offered to the matching Add...Component,
        /// which links rows through outsidecolumn in a dictionary shared by the whole pass.
        /// Controls are then made for chain heads only. Dates and OpeningHours use the date
        /// variant.
        /// </summary>
        public void MakeMultiComponent(string table, string outsidecolumn)
        {
            if (table.Equals("Decisions"))
            {
                var hMultiComponents = new Dictionary<int, MultiDecisionComponent>();
                foreach (DataRow row in dsIPManager.Tables[table].Rows)
                    AddDecisionComponent(row, hMultiComponents, table, outsidecolumn);
                CreateDecisionControlList(hMultiComponents, table, outsidecolumn);
            }
            else if (table.Equals("ICR"))
            {
                var hMultiComponents = new Dictionary<int, MultiICRComponent>();
                foreach (DataRow row in dsIPManager.Tables[table].Rows)
                    AddICRComponent(row, hMultiComponents, table, outsidecolumn);
                CreateICRControlList(hMultiComponents, table, outsidecolumn);
            }
            else
            {
                var hMultiComponents = new Dictionary<int, MultiDateComponent>();
                foreach (DataRow row in dsIPManager.Tables[table].Rows)
                {
                    AddDateComponent(row, hMultiComponents, table, outsidecolumn);
                }
                CreateDatesControlList(hMultiComponents, table, outsidecolumn);
            }
        }
        /// <summary>
        /// Registers a row under its extension and follows its outside column to the next row of
        /// the same table, recursing until a row has no usable link. A link is followed only when
        /// the cell parses as an int, a row with that Extension exists, and it is not the row's own
        /// extension. A target that is already registered is reused instead of being built again.
        /// Example: 500 fails to 501, 501 to 502, and 502 is blank; adding 500 registers 500, 501
        /// and 502, marks 501 and 502 as children, and later calls for 501 or 502 return null.
        /// </summary>
        public MultiDecisionComponent AddDecisionComponent(DataRow DatesRow, Dictionary<int, MultiDecisionComponent> hMultiComponents, string tablename, string outsitecolumn)
        {
            var MultiComponent = new MultiDecisionComponent(DatesRow);
            if (!hMultiComponents.ContainsKey(MultiComponent.Extension))
            {
                hMultiComponents[MultiComponent.Extension] = MultiComponent;
                // A blank outside cell ends the chain at this row, which still counts as
                // registered.
                if (!string.IsNullOrWhiteSpace(DatesRow[outsitecolumn].ToString()))
                {
                    var otherextension = -1;
                    // A value that does not parse as an int, such as text, ends the chain here
                    // just as a blank one does.
                    if (int.TryParse(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(DatesRow[outsitecolumn]), out otherextension))
                    {
                        // Only the first row with that extension is followed when several rows
                        // share it.
                        var outsideRows = dsIPManager.Tables[tablename].Select("Extension = " + otherextension);
                        // A row that points at itself is not linked to itself, so its chain ends
                        // here.
                        if (outsideRows.Length > 0 && !otherextension.Equals(MultiComponent.Extension))
                        {
                            if (hMultiComponents.ContainsKey(otherextension))
                            {
                                MultiComponent.NextComponent = hMultiComponents[otherextension];
                            }
                            else
                            {
                                MultiComponent.NextComponent = AddDecisionComponent(outsideRows[0], hMultiComponents, tablename, outsitecolumn);
                            }
                            // Whatever is linked is marked as a child, so
                            // CreateDecisionControlList does not give it its own control.
                            MultiComponent.NextComponent.isChild = true;
                        }
                    }
                }

                // A registered row returns its component. An extension already in the dictionary
                // gets null from the branch below instead.
                return MultiComponent;
            }
            return null;
        }

        /// <summary>
        /// Applies the same linking rules as AddDecisionComponent to ICR rows, keyed by the same
        /// Extension value.
        /// </summary>
        public MultiICRComponent AddICRComponent(DataRow DatesRow, Dictionary<int, MultiICRComponent> hMultiComponents, string tablename, string outsitecolumn)
        {
            var MultiComponent = new MultiICRComponent(DatesRow);
            if (!hMultiComponents.ContainsKey(MultiComponent.Extension))
            {
                hMultiComponents[MultiComponent.Extension] = MultiComponent;
                if (!string.IsNullOrWhiteSpace(DatesRow[outsitecolumn].ToString()))
                {
                    var otherextension = -1;
                    if (int.TryParse(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(DatesRow[outsitecolumn]), out otherextension))
                    {
                        var outsideRows = dsIPManager.Tables[tablename].Select("Extension = " + otherextension);
                        if (outsideRows.Length > 0 && !otherextension.Equals(MultiComponent.Extension))
                        {
                            if (hMultiComponents.ContainsKey(otherextension))
                            {
                                MultiComponent.NextComponent = hMultiComponents[otherextension];
                            }
                            else
                            {
                                MultiComponent.NextComponent = AddICRComponent(outsideRows[0], hMultiComponents, tablename, outsitecolumn);
                            }
                            MultiComponent.NextComponent.isChild = true;
                        }
                    }
                }
                return MultiComponent;
            }
            return null;
        }

        /// <summary>
        /// Uses the same linking as the decision variant, with two differences. An extension that
        /// is already in the dictionary still gets back the newly made, unregistered component
        /// instead of null, and the child flag is set only when a next component exists.
        /// </summary>
        public MultiDateComponent AddDateComponent(DataRow DatesRow, Dictionary<int, MultiDateComponent> hMultiComponents, string tablename, string outsitecolumn)
        {
            var MultiComponent = new MultiDateComponent(DatesRow);
            // When the extension is already present, the dictionary is left unchanged and the
            // unregistered component is returned at the end of the method.
            if (!hMultiComponents.ContainsKey(MultiComponent.Extension))
            {
                hMultiComponents[MultiComponent.Extension] = MultiComponent;
                if (!string.IsNullOrWhiteSpace(DatesRow[outsitecolumn].ToString()))
                {
                    var otherextension = -1;
                    if (int.TryParse(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(DatesRow[outsitecolumn]), out otherextension))
                    {
                        var outsideRows = dsIPManager.Tables[tablename].Select("Extension = " + otherextension);
                        if (outsideRows.Length > 0 && !otherextension.Equals(MultiComponent.Extension))
                        {
                            if (hMultiComponents.ContainsKey(otherextension))
                            {
                                MultiComponent.NextComponent = hMultiComponents[otherextension];
                            }
                            else
                            {
                                MultiComponent.NextComponent = AddDateComponent(outsideRows[0], hMultiComponents, tablename, outsitecolumn);
                            }

                            // The null check applies to the result of the lookup or of the
                            // recursion above.
                            if (MultiComponent.NextComponent != null)
                                MultiComponent.NextComponent.isChild = true;
                        }
                    }

                    return MultiComponent;
                }
            }
            // Reached only for an extension that is already registered. The returned component is
            // not the one stored in the dictionary.
            return MultiComponent;
        }

        /// <summary>
        /// Only components never marked isChild get a control. Child components are not given
        /// separate controls; they stay reachable through their head's NextComponent, which
        /// CreateDatesControlPbx receives.
        /// </summary>
        private List<PBXComponentNAS> CreateDatesControlList(Dictionary<int, MultiDateComponent> hMultiComponents, string table, string outsidecolumn)
        {
            List<PBXComponentNAS> temp = new List<PBXComponentNAS>();
            foreach (MultiDateComponent MultiComponent in hMultiComponents.Values)
            {
                if (!MultiComponent.isChild)
                {
                    temp.Add(CreateDatesControlPbx(MultiComponent, table, outsidecolumn));
                }
            }
            return temp;
        }

        /// <summary>
        /// Same head-only rule for decisions; MakeMultiComponents returns element 0 of this list.
        /// </summary>
        private List<PBXComponentNAS> CreateDecisionControlList(Dictionary<int, MultiDecisionComponent> hMultiComponents, string table, string outsidecolumn)
        {
            List<PBXComponentNAS> temp = new List<PBXComponentNAS>();
            foreach (MultiDecisionComponent MultiComponent in hMultiComponents.Values)
            {
                if (!MultiComponent.isChild)
                {
                    var comp = CreateDecisionControlPbx(MultiComponent, table, outsidecolumn);
                    temp.Add(comp);
                }
            }
            return temp;
        }

        private List<PBXComponentNAS> CreateICRControlList(Dictionary<int, MultiICRComponent> hMultiComponents, string table, string outsidecolumn)
        {
            List<PBXComponentNAS> temp = new List<PBXComponentNAS>();
            foreach (MultiICRComponent MultiComponent in hMultiComponents.Values)
            {
                if (!MultiComponent.isChild)
                {
                    var comp = CreateICRControlPbx(MultiComponent, table, outsidecolumn);
                    temp.Add(comp);
                }
            }
            return temp;
        }

        /// <summary>
        /// Mobile numbers have the same busy, unavailable and DND targets as SIP extensions. Their
        /// parameters are the mobile number, name, email, invoice text and a DDI extension. All
        /// menu items end up visible.
        /// </summary>
        internal override DLLUctlNew.PBXComponentNAS CreateMobileNumbersControlPbx(DataRow MobileNumbersRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Buttons"].NewRow();
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = MobileNumbersRow["ID"];
            row["Name"] = Tr("Busy");
            row["ColumnName"] = "BusyExtension";
            row["Extension"] = MobileNumbersRow["BusyExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = MobileNumbersRow["ID"];
            row["Name"] = Tr("Unavailable");
            row["ColumnName"] = "UnavailExtension";
            row["Extension"] = MobileNumbersRow["UnavailExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = MobileNumbersRow["ID"];
            row["Name"] = Tr("DND");
            row["ColumnName"] = "DNDExtension";
            row["Extension"] = MobileNumbersRow["DNDExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "MobileNumbers";
            row["Extension"] = MobileNumbersRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = MobileNumbersRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Mobile";
            row["Value"] = MobileNumbersRow["Mobile"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = MobileNumbersRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = MobileNumbersRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = MobileNumbersRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "EmailAddress";
            row["Value"] = MobileNumbersRow["EmailAddress"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = MobileNumbersRow["ID"];
            row["Type"] = "txt";
            // This parameter name is passed through Tr, unlike the other parameter names in this
            // file, so the name stored in the row depends on the current language.
            row["Name"] = Tr("Faktura Tekst");
            row["Value"] = MobileNumbersRow["InvoiceText"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = MobileNumbersRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "DDIExtension";
            row["Value"] = MobileNumbersRow["DDIExtension"];
            dataSet.Tables["Parameters"].Rows.Add(row);


            var ctrl = CreatePbxComponent(dataSet);
            // The control also keeps the raw mobile number in its Mobile property.
            ctrl.Mobile = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(MobileNumbersRow["Mobile"]);
            // A non-empty DDIExtension appends " *" to the control's caption.
            if (!string.IsNullOrEmpty(MobileNumbersRow["DDIExtension"]?.ToString()))
            {
                ctrl.Caption += " *";
            }
            var cntxMnu = ctrl.CntxMenu;
            var menuItem = new MenuItem(Tr("DND"), Event_DND);
            menuItem.Tag = ctrl;
            menuItem.Name = "DND";
            menuItem.Checked = false;
            menuItem.Visible = false;
            cntxMnu.MenuItems.Add(menuItem);
            menuItem = new MenuItem(Tr("PAUSE"), Event_Pause);
            menuItem.Tag = ctrl;
            menuItem.Name = "PAUSE";
            menuItem.Checked = false;
            menuItem.Visible = false;
            cntxMnu.MenuItems.Add(menuItem);
            menuItem = new MenuItem(Tr("DUAL"), Event_dual);
            menuItem.Tag = ctrl;
            menuItem.Name = "DUAL";
            menuItem.Checked = false;
            menuItem.Visible = false;
            cntxMnu.MenuItems.Add(menuItem);
            // The three items are added hidden, and this loop then makes every item in the menu
            // visible, including any that CreatePbxComponent placed there.
            foreach (var m in cntxMnu.MenuItems)
            {
                menuItem = (MenuItem)m;
                menuItem.Visible = true;
            }
            return ctrl;
        }

        /// <summary>
        /// Callback controls have one routing button, whose caption is the untranslated text "Call
        /// Extension" and whose target is read from CallExtension.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateCallBackControl(DataRow CallBackRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "CallBack";
            row["Extension"] = CallBackRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            //========= btns =============
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = CallBackRow["ID"];
            row["Name"] = "Call Extension";
            row["ColumnName"] = "CallExtension";
            row["Extension"] = CallBackRow["CallExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// DISA controls carry only a password parameter and have no routing buttons.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateDISAControl(DataRow DISARow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "DISA";
            row["Extension"] = DISARow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = DISARow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Password";
            row["Value"] = DISARow["Password"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Builds a voicemail control whose extension is the row's extension with a leading star,
        /// so 200 becomes "*200". It has no buttons or parameters.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateVMControl(DataRow VoiceMailsRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "Voicemail";
            row["Extension"] = "*" + VoiceMailsRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Page-group controls carry a name, a ringtone choice and a conference flag. Their New
        /// PageGroup Member menu item is added hidden.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreatePageGroupsControl(DataRow PageGroupsRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Buttons"].NewRow();
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "PageGroups";
            row["Extension"] = PageGroupsRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = PageGroupsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = PageGroupsRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = PageGroupsRow["ID"];
            row["Type"] = "cmb";
            // A fixed combo list whose first entry is empty, so a page group can have no ringtone
            // selected.
            row["Items"] = ",http://ringtones.example/doorbell.wav,http://ringtones.example/blipblipblob.wav,http://ringtones.example/silence.wav";
            row["Name"] = "RingtoneURL";
            row["Value"] = PageGroupsRow["RingtoneURL"];
            dataSet.Tables["Parameters"].Rows.Add(row);

            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = PageGroupsRow["ID"];
            row["Type"] = "chk";
            row["Name"] = "ConferenceCall";
            row["Value"] = PageGroupsRow["ConferenceCall"];
            dataSet.Tables["Parameters"].Rows.Add(row);

            var ctrl = CreatePbxComponent(dataSet);
            var cntxMnu = ctrl.CntxMenu;
            var menuItem = new MenuItem(Tr("New PageGroup Member"), Event_PageGroupMemberBtnAddEvent);
            menuItem.Tag = ctrl;
            // The item is added with Visible false. Members are added through
            // Event_PageGroupMemberBtnAdd in pbxAllItems and PBXFilter.
            menuItem.Visible = false;
            cntxMnu.MenuItems.Add(menuItem);
            ctrl.CntxMenu = cntxMnu;
            return ctrl;
        }

        /// <summary>
        /// Voicemail box controls have name, email and delete-after-send parameters, and no routing
        /// buttons.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateVoicemailControl(DataRow VoicemailsRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "Voicemails";
            row["Extension"] = VoicemailsRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            //========= Params =====
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = VoicemailsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = VoicemailsRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = VoicemailsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "EmailAddress";
            row["Value"] = VoicemailsRow["EmailAddress"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = VoicemailsRow["ID"];
            row["Type"] = "chk";
            row["Name"] = "deleteVoicemail";
            row["Value"] = VoicemailsRow["deleteVoicemail"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Say-number controls have one Extension button for the next step, stored under the
        /// GoToExtension column, plus name, digit-mode and content parameters.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateSayNumbersControl(DataRow SayNumbersRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "SayNumbers";
            row["Extension"] = SayNumbersRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = SayNumbersRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = SayNumbersRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = SayNumbersRow["ID"];
            row["Type"] = "chk";
            row["Name"] = "SayDigits";
            row["Value"] = SayNumbersRow["SayDigits"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = SayNumbersRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "ContentHolder";
            row["Value"] = SayNumbersRow["ContentHolder"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            // This single button is what CreateUctlPbx follows to continue the walk past this
            // step.
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = SayNumbersRow["ID"];
            row["Name"] = Tr("Extension");
            row["ColumnName"] = "GoToExtension";
            row["Extension"] = SayNumbersRow["GoToExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Announcement controls have one Extension button, read from the row's GotoExtension cell
        /// and labelled with ColumnName GoToExtension. Their parameters are a comment and a
        /// no-answer flag.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateAnnouncementsControl(DataRow AnnouncementsRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "Announcements";
            row["Extension"] = AnnouncementsRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = AnnouncementsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Comment";
            row["Value"] = AnnouncementsRow["Comment"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = AnnouncementsRow["ID"];
            row["Type"] = "chk";
            row["Name"] = "NoAnswer";
            row["Value"] = AnnouncementsRow["NoAnswer"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = AnnouncementsRow["ID"];
            row["Name"] = Tr("Extension");
            row["ColumnName"] = "GoToExtension";
            row["Extension"] = AnnouncementsRow["GotoExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Read-number controls have one Extension button under GoToExtension, plus name and
        /// content parameters.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateReadNumbersControl(DataRow ReadNumbersRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "ReadNumbers";
            row["Extension"] = ReadNumbersRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = ReadNumbersRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = ReadNumbersRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = ReadNumbersRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "ContentHolder";
            row["Value"] = ReadNumbersRow["ContentHolder"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = ReadNumbersRow["ID"];
            row["Name"] = Tr("Extension");
            row["ColumnName"] = "GoToExtension";
            row["Extension"] = ReadNumbersRow["GoToExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// URL-call controls have one Extension button under GoToExtension, plus name, URL and
        /// content parameters.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateURLcallsControl(DataRow URLcallsRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "URLcalls";
            row["Extension"] = URLcallsRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = URLcallsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = URLcallsRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = URLcallsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "URL";
            row["Value"] = URLcallsRow["URL"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = URLcallsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "ContentHolder";
            row["Value"] = URLcallsRow["ContentHolder"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = URLcallsRow["ID"];
            row["Name"] = Tr("Extension");
            row["ColumnName"] = "GoToExtension";
            row["Extension"] = URLcallsRow["GoToExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Set-variable controls have one Extension button under GoToExtension, plus name, value
        /// and content parameters.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateSetVariablesControl(DataRow SetVariablesRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "SetVariables";
            row["Extension"] = SetVariablesRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);

            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = SetVariablesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = SetVariablesRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = SetVariablesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Value";
            row["Value"] = SetVariablesRow["Value"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = SetVariablesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "ContentHolder";
            row["Value"] = SetVariablesRow["ContentHolder"];
            dataSet.Tables["Parameters"].Rows.Add(row);

            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = SetVariablesRow["ID"];
            row["Name"] = Tr("Extension");
            row["ColumnName"] = "GoToExtension";
            row["Extension"] = SetVariablesRow["GoToExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            return CreatePbxComponent(dataSet);

        }

        /// <summary>
        /// Builds one control from all the rows that share a switch-box extension. The first row
        /// supplies the name, fail extension and comment parameters, none of which get an ID. If
        /// any row has a Number above 0, every row becomes a button, sorted by Number and captioned
        /// "name/number", that points at its GotoExtension. A final Other button points at the fail
        /// extension. Example: rows numbered 2 (Sales) and 1 (Support) give the buttons Support/1,
        /// Sales/2 and Other. An empty list returns null.
        /// </summary>
        internal override PBXComponentNAS CreateSwitchBoxControl(List<DataRow> SwitchesBoxExtensionRows)
        {
            var dataSet = makeDataset();
            DataRow firstRow = SwitchesBoxExtensionRows.FirstOrDefault();
            // FirstOrDefault returns null for an empty list, and the method then returns null at
            // the end without building anything.
            if (firstRow != null)
            {
                
                var row = dataSet.Tables["Properties"].NewRow();
                row["Type"] = "SwitchBox";
                row["Extension"] = firstRow["Extension"];
                dataSet.Tables["Properties"].Rows.Add(row);
                // The parameter rows for the box leave ID empty, unlike those of the other
                // builders.
                row = dataSet.Tables["Parameters"].NewRow();
                row["Type"] = "txt";
                row["Name"] = "Name";
                row["Value"] = firstRow["SwitchBoxName"];
                dataSet.Tables["Parameters"].Rows.Add(row);
                row = dataSet.Tables["Parameters"].NewRow();
                row["Type"] = "txt";
                row["Name"] = "FailExtension";
                row["Value"] = firstRow["FailExtension"];
                dataSet.Tables["Parameters"].Rows.Add(row);
                row = dataSet.Tables["Parameters"].NewRow();
                row["Type"] = "txt";
                row["Name"] = "SwitchBoxComment";
                row["Value"] = firstRow["SwitchBoxComment"];
                dataSet.Tables["Parameters"].Rows.Add(row);


                // At least one row must have a Number that is not null, not empty and greater than
                // 0. If none qualifies, no numbered buttons are made and only Other remains, as
                // with the info-only row that SwitchBox_Click builds when no entries are given.
                if (SwitchesBoxExtensionRows.Any(p => p["Number"] != DBNull.Value &&
                                                      !string.IsNullOrEmpty(p["Number"].ToString()) &&
                                                      Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectGreater(p["Number"], 0, false)))
                {
                    // Once the check passes, every row is sorted by its Number cast to int and
                    // gets a button, not only the rows that passed the check.
                    List<DataRow>
                        sortedSwitchBoxRows = SwitchesBoxExtensionRows.OrderBy(p => (int)p["Number"]).ToList();
                    foreach (DataRow extensionRow in sortedSwitchBoxRows)
                    {
                        row = dataSet.Tables["Buttons"].NewRow();
                        row["Name"] = extensionRow["SwitchBoxExtensionName"] + "/" + (extensionRow["Number"]);
                        row["ColumnName"] = "GotoExtension";
                        row["Extension"] = extensionRow["GotoExtension"];
                        row["Comment"] = extensionRow["SwitchBoxExtensionComment"];
                        dataSet.Tables["Buttons"].Rows.Add(row);
                    }
                }

                // The Other button is always added last, after any numbered buttons, so it is the
                // final button.
                row = dataSet.Tables["Buttons"].NewRow();
                row["Name"] = Tr("Other");
                row["ColumnName"] = "FailExtension";
                row["Extension"] = firstRow["FailExtension"];
                dataSet.Tables["Buttons"].Rows.Add(row);

                var ctrl = CreatePbxComponent(dataSet);
                // When there is at least one numbered button, every button is painted red with
                // white text except the one named FailExtension, which is painted green. A lone
                // Other button keeps its default colours.
                if (ctrl.Buttons.Count > 1)
                {
                    foreach (var btn in ctrl.Buttons)
                    {
                        var color = Color.Red;
                        if (btn.Name == "FailExtension")
                        {
                            color = Color.Green;
                        }
                        btn.BackColor = color;
                        btn.BackColor2 = color;
                        btn.BackColor3 = color;
                        btn.BackColor4 = color;
                        btn.ForeColor = Color.White;
                    }
                    
                }
                return ctrl;
            }
            return null;
        }

        /// <summary>
        /// Two-leg switch with Leg1 and Leg2 buttons, a Timer flag and a minutes value. Leg1 is
        /// painted green and Leg2 red whenever both buttons exist.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateSwitchesControl(DataRow SwitchesRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "Switches";
            row["Extension"] = SwitchesRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = SwitchesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = SwitchesRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = SwitchesRow["ID"];
            row["Type"] = "chk";
            row["Name"] = "Timer";
            row["Value"] = SwitchesRow["Timer"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = SwitchesRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "TimerMinutes";
            row["Value"] = SwitchesRow["TimerMinutes"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            // ==== Buttons ===
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = SwitchesRow["ID"];
            row["Name"] = Tr("Leg1");
            row["ColumnName"] = "Leg1Extension";
            row["Extension"] = SwitchesRow["Leg1Extension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = SwitchesRow["ID"];
            row["Name"] = Tr("Leg2");
            row["ColumnName"] = "Leg2Extension";
            row["Extension"] = SwitchesRow["Leg2Extension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            var ctrl = CreatePbxComponent(dataSet);
            var cntxMnu = ctrl.CntxMenu;
            // The Activate item calls Event_ToggleSwitchLeg and is disabled under read-only
            // access.
            var menuItem = new MenuItem(Tr("Activate"), Event_ToggleSwitchLeg);
            menuItem.Tag = ctrl;
            menuItem.Name = "ToggleSwitch";
            menuItem.Checked = false;
            menuItem.Visible = true;
            menuItem.Enabled = !ReadOnlyAccessControl.IsReadOnlyAccess();
            cntxMnu.MenuItems.Add(menuItem);

            // Button 0 is Leg1 and button 1 is Leg2, following the order of the Buttons rows
            // above.
            if (ctrl.Buttons.Count > 1)
            {
                var btn = ctrl.Buttons[0];
                btn.BackColor = Color.Green;
                btn.BackColor2 = Color.Green;
                btn.BackColor3 = Color.Green;
                btn.BackColor4 = Color.Green;
                btn.ForeColor = Color.White;
                var btn2 = ctrl.Buttons[1];
                btn2.BackColor = Color.Red;
                btn2.BackColor2 = Color.Red;
                btn2.BackColor3 = Color.Red;
                btn2.BackColor4 = Color.Red;
                btn2.ForeColor = Color.White;

            }

            return ctrl;
        }
        /// <summary>
        /// Calendar controls have Busy and Free targets. Their type combo lists "ical" followed by
        /// every public-holiday group name, and URL, user name and password parameters complete the
        /// control.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateCalendarscontrol(DataRow CalendarsRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = CalendarsRow["ID"];
            row["Name"] = Tr("Busy");
            row["ColumnName"] = "BusyExtension";
            row["Extension"] = CalendarsRow["BusyExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = CalendarsRow["ID"];
            row["Name"] = Tr("Free");
            row["ColumnName"] = "FreeExtension";
            row["Extension"] = CalendarsRow["FreeExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "Calendars";
            row["Extension"] = CalendarsRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = CalendarsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = CalendarsRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);

            // Builds a list from the PublicHolidays GroupName values: each row appends its name
            // and a comma, and the trailing comma is then cut. With groups A and B the steps are
            // "," then ",A," then ",A,B," and finally ",A,B".
            string fullstop = ",";
            foreach (DataRow r in dsIPManager.Tables["PublicHolidays"].Rows)
                fullstop = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(fullstop + Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject(r["GroupName"], ",")?.ToString());
            // With no holiday rows the string stays ",", nothing is trimmed, and the items become
            // "ical,".
            if (!fullstop.Equals(","))
            {
                fullstop = fullstop.Substring(0, fullstop.Length - 1);
            }

            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = CalendarsRow["ID"];
            row["Type"] = "cmb";
            // Prefixing "ical" makes it the first choice, followed by the holiday group names, for
            // example "ical,A,B".
            row["Items"] = "ical" + fullstop;
            row["Name"] = "type";
            row["Value"] = CalendarsRow["Type"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = CalendarsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "URL";
            row["Value"] = CalendarsRow["URL"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = CalendarsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Username";
            row["Value"] = CalendarsRow["Username"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = CalendarsRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Password";
            row["Value"] = CalendarsRow["Password"];
            dataSet.Tables["Parameters"].Rows.Add(row);

            return CreatePbxComponent(dataSet);


        }
        /// <summary>
        /// Music-on-hold controls have a name, a default flag, and one Extension button read from
        /// GotoExtension.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateMohcontrol(DataRow MohRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "Moh";
            row["Extension"] = MohRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = MohRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = MohRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = MohRow["ID"];
            row["Type"] = "chk";
            row["Name"] = "DefaultMOH";
            row["Value"] = MohRow["DefaultMOH"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = MohRow["ID"];
            row["Name"] = Tr("Extension");
            row["ColumnName"] = "GotoExtension";
            row["Extension"] = MohRow["GotoExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Ringtone controls have a name, a ringtone choice from a fixed list, and one Extension
        /// button read from GotoExtension.
        /// </summary>
        public DLLUctlNew.PBXComponentNAS CreateRingtonecontrol(DataRow RingtoneRow)
        {
            var dataSet = makeDataset();
            DataRow row = default;
            row = dataSet.Tables["Properties"].NewRow();
            row["Type"] = "Ringtones";
            row["Extension"] = RingtoneRow["Extension"];
            dataSet.Tables["Properties"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = RingtoneRow["ID"];
            row["Type"] = "txt";
            row["Name"] = "Name";
            row["Value"] = RingtoneRow["Name"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Parameters"].NewRow();
            row["ID"] = RingtoneRow["ID"];
            row["Type"] = "cmb";
            // A fixed combo list whose first entry is empty, so a ringtone control can have no
            // file selected.
            row["Items"] = ",http://ringtones.example/doorbell.wav,http://ringtones.example/blipblipblob.wav,http://ringtones.example/silence.wav,http://ringtones.example/tel_ring01.wav,http://ringtones.example/tel_ring02.wav,http://ringtones.example/tel_ring03.wav,http://ringtones.example/tel_ring04.wav,http://ringtones.example/melody1.wav,http://ringtones.example/melody2.wav,http://ringtones.example/melody3.wav,http://ringtones.example/melody4.wav,http://ringtones.example/melody5.wav";
            row["Name"] = "RingtoneURL";
            row["Value"] = RingtoneRow["RingtoneURL"];
            dataSet.Tables["Parameters"].Rows.Add(row);
            row = dataSet.Tables["Buttons"].NewRow();
            row["ID"] = RingtoneRow["ID"];
            row["Name"] = Tr("Extension");
            row["ColumnName"] = "GotoExtension";
            row["Extension"] = RingtoneRow["GotoExtension"];
            dataSet.Tables["Buttons"].Rows.Add(row);
            return CreatePbxComponent(dataSet);
        }
        /// <summary>
        /// Wraps a single row as a date-style component with no chain, tied to the OpeningHours
        /// table and its OutsideHoursExtension column.
        /// </summary>
        internal override PBXComponentNAS CreateOpeningHourControlPbx(DataRow row)
        {
            return CreateDatesControlPbx(new MultiDateComponent(row), "OpeningHours", "OutsideHoursExtension");
        }
        #endregion

        #region --- ToolStrip Click ---
        /// <summary>
        /// Adds a new DDI from the row that CreateNewRow returns, giving it a random eight-digit
        /// number. Like most of the new-item handlers below, it shows all buttons, places the
        /// control near the right edge, flags the panel and the control as changed, sizes it, and
        /// opens its editor through a simulated double-click.
        /// </summary>
        private void rmiDDI_Click(object sender, EventArgs e)
        {
            var row = CreateNewRow("DDI");
            Microsoft.VisualBasic.VBMath.Randomize();
            // Rnd returns a value in [0, 1), so 9e7 * Rnd + 1e7 lies between 10,000,000 and just
            // under 100,000,000 before rounding. For example, Rnd 0.5 gives 55,000,000.
            row["DDI"] = (int)Math.Round(9e+07f * Microsoft.VisualBasic.VBMath.Rnd() + 1e+07f);
            var ddi = CreateDDIcontrolPbx(row);
            foreach (var item in ddi.Buttons)
            {
                item.IsVisible = true;
            }

            // The new control is placed 150 pixels left of the form's right edge and 25 pixels
            // below the current scroll offset VscrlVal, so it appears in the visible area.
            ddi.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ddi.HasChanges = true;
            SetComponentHeight(ddi);

            // A left-button event with a click count of 2 is sent to the double-click handler,
            // which opens the new control's editor straight away.
            Event_UctlDoubleClickPbx(ddi, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new SIP extension with a random password. If the extension number chosen by
        /// CreateNewRow is reserved, the user is asked whether to keep it; answering No removes the
        /// row from SIPExtensions and creates no control.
        /// </summary>
        private void rmiExtension_Click(object sender, EventArgs e)
        {
            var row = CreateNewRow("SIPExtensions");
            Microsoft.VisualBasic.VBMath.Randomize();
            // A GUID string without its four dashes leaves 32 hexadecimal characters.
            row["Password"] = Guid.NewGuid().ToString().Replace("-", "");
            DLLUctlNew.PBXComponentNAS ctrl;
            // The check runs before any control is built, so declining leaves nothing on the
            // panel.
            if (ExtensionNumberHelper.IsReservedExtension(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(row["Extension"])))
            {
                var resultat = RadMessageBox.Show("Extension : " + row["Extension"] + Environment.NewLine + VpbxStart.ExtValidateMessage, "Warning !", MessageBoxButtons.YesNo, RadMessageIcon.Question);
                if (resultat == DialogResult.No)
                {
                    dsIPManager.Tables["SIPExtensions"].Rows.Remove(row);
                    return;
                }
            }
            ctrl = CreateSIPExtensionControlPbx(row);

            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }

            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new mobile number through the same steps; it shares the menu rules of
        /// CreateMobileNumbersControlPbx.
        /// </summary>
        private void rmiMobile_Click(object sender, EventArgs e)
        {
            var row = CreateNewRow("MobileNumbers");
            var ctrl = CreateMobileNumbersControlPbx(row);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// A new opening-hour rule defaults to 08:00 through 16:59, Monday to Friday. The row goes
        /// straight to CreateOpeningHourControlPbx as an unchained component.
        /// </summary>
        private void rmiOpeningHour_Click(object sender, EventArgs e)
        {
            var row = CreateNewRow("OpeningHours");
            row["FromHour"] = 8;
            row["FromMinute"] = 0;
            row["ToHour"] = 16;
            row["ToMinute"] = 59;
            row["FromDay"] = "mon";
            row["ToDay"] = "fri";
            var ctrl = CreateOpeningHourControlPbx(row);
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }

            // The first item of the control's context menu is made visible here; rmiDate_Click
            // does the same.
            ctrl.CntxMenu.MenuItems[0].Visible = true;

            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// A new queue starts with music on hold off and a timeout of 10000, the same value
        /// CreateQueueControlPbx places in its int parameter.
        /// </summary>
        private void rmiQueue_Click(object sender, EventArgs e)
        {
            var row = CreateNewRow("Queues");
            row["MusicOnHold"] = false;
            row["Timeout"] = 10000;
            var ctrl = CreateQueueControlPbx(row);
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Both IVR and Message create rows in the IVR table. This one passes false, while
        /// rmiMessage_Click passes true.
        /// </summary>
        private void rmiIVR_Click(object sender, EventArgs e)
        {
            var ctrl = CreateIVRControlPbx(CreateNewRow("IVR"), false);
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Passes true, the flag that MakeIVR and CreateNextUctlPbx use for IVR rows without
        /// buttons.
        /// </summary>
        private void rmiMessage_Click(object sender, EventArgs e)
        {
            var ctrl = CreateIVRControlPbx(CreateNewRow("IVR"), true);
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new voicemail box control from a new Voicemails row.
        /// </summary>
        private void rmiVoicemail_Click(object sender, EventArgs e)
        {
            var ctrl = CreateVoicemailControl(CreateNewRow("Voicemails"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// A new date range runs from the current time to one minute later and is built as an
        /// unchained Dates component.
        /// </summary>
        private void rmiDate_Click(object sender, EventArgs e)
        {
            var row = CreateNewRow("Dates");
            row["DateTimeFrom"] = DateTime.Now;
            row["DateTimeTo"] = DateTime.Now.AddMinutes(1);
            var ctrl = CreateDatesControlPbx(new MultiDateComponent(row), "Dates", "OutsideDatesExtension");
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            ctrl.CntxMenu.MenuItems[0].Visible = true;
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new fax control from a new Faxes row.
        /// </summary>
        private void rmiFax_Click(object sender, EventArgs e)
        {
            var ctrl = CreateFaxesControl(CreateNewRow("Faxes"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new page-group control; its member item stays hidden, as it is set in
        /// CreatePageGroupsControl.
        /// </summary>
        private void rmiPageGroup_Click(object sender, EventArgs e)
        {
            var row = CreateNewRow("PageGroups");
            var ctrl = CreatePageGroupsControl(row);
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new get-phone control from a new GetPhone row.
        /// </summary>
        private void GetPhoneNumber_Click(object sender, EventArgs e)
        {
            var ctrl = CreateGetPhoneControl(CreateNewRow("GetPhone"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        private void QueueCallBack_Click(object sender, EventArgs e)
        {
            var ctrl = CreateQueueCallBackControl(CreateNewRow("QueueCallBack"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new meet-me room control from a new MeetMe row.
        /// </summary>
        private void rmiMeetMe_Click(object sender, EventArgs e)
        {
            var ctrl = CreateMeetMeControl(CreateNewRow("MeetMe"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// External phones have no table row in this file; the control is made directly from the
        /// fixed number "12345678".
        /// </summary>
        private void rmiExternalPhone_Click(object sender, EventArgs e)
        {
            var ctrl = CreateExternalPhoneControl("12345678");
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Callback, DISA and switch-box handlers place the new control without opening its editor.
        /// </summary>
        private void CallBack_Click(object sender, EventArgs e)
        {
            var ctrl = CreateCallBackControl(CreateNewRow("CallBack"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);
        }
        /// <summary>
        /// Adds a new DISA control from a new DISA row, without opening its editor.
        /// </summary>
        private void rmiDISA_Click(object sender, EventArgs e)
        {
            var ctrl = CreateDISAControl(CreateNewRow("DISA"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);
        }
        /// <summary>
        /// Adds a new say-number control from a new SayNumbers row.
        /// </summary>
        private void SayNumber_Click(object sender, EventArgs e)
        {
            var ctrl = CreateSayNumbersControl(CreateNewRow("SayNumbers"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);
            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        private void Announcements_Click(object sender, EventArgs e)
        {
            var ctrl = CreateAnnouncementsControl(CreateNewRow("Announcements"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        private void ReadNumber_Click(object sender, EventArgs e)
        {
            var ctrl = CreateReadNumbersControl(CreateNewRow("ReadNumbers"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        private void URLCall_Click(object sender, EventArgs e)
        {
            var ctrl = CreateURLcallsControl(CreateNewRow("URLcalls"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// A new decision is built through MakeMultiComponents, so it becomes a chain head in the
        /// same way decisions loaded from the table do.
        /// </summary>
        private void Decision_Click(object sender, EventArgs e)
        {
            var ctrl = MakeMultiComponents(CreateNewRow("Decisions"), "Decisions", "FailExtension");
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);
            
            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// A new ICR gets the same reserved-extension check as a new SIP extension. Declining
        /// removes the row from ICR before any control is built.
        /// </summary>
        private void rmiICR_Click(object sender, EventArgs e)
        {
            var row = CreateNewRow("ICR");
            DLLUctlNew.PBXComponentNAS ctrl;
            if (ExtensionNumberHelper.IsReservedExtension(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(row["Extension"])))
            {
                var resultat = RadMessageBox.Show("Extension : " + row["Extension"] + Environment.NewLine + VpbxStart.ExtValidateMessage, "Warning !", MessageBoxButtons.YesNo, RadMessageIcon.Question);
                if (resultat == DialogResult.No)
                {
                    dsIPManager.Tables["ICR"].Rows.Remove(row);
                    return;
                }
            }
            ctrl = MakeMultiComponents(row, "ICR", "FailExtension");
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);
            
            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new set-variable control from a new SetVariables row.
        /// </summary>
        private void SetVariable_Click(object sender, EventArgs e)
        {
            var ctrl = CreateSetVariablesControl(CreateNewRow("SetVariables"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new switch from a new Switches row; Leg1 and Leg2 get their colours in
        /// CreateSwitchesControl.
        /// </summary>
        private void Switch_Click(object sender, EventArgs e)
        {
            var ctrl = CreateSwitchesControl(CreateNewRow("Switches"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }

        /// <summary>
        /// Asks the switch-box dialog for a new box at the next free switch-box extension, and a
        /// null result or any answer other than OK abandons it. The dialog's data is turned into
        /// SwitchBox rows made with NewRow, one per entry, each repeating the box's company,
        /// extension, name and fail extension. With no entries, a single info row is made instead.
        /// These rows feed CreateSwitchBoxControl.
        /// </summary>
        private void SwitchBox_Click(object sender, EventArgs e)
        {
            // FindNextSwithBoxExtension supplies the extension that the model passes to the dialog
            // as text.
            var extensionNumber = FindNextSwithBoxExtension();

            var model = new SwitchBoxModel
            {
                Id = 0,
                Company = ActiveCompany,
                Extension = extensionNumber.ToString(),
                ObjectState = WpfControls.Layout.ObjectState.Added,
                SwitchBoxExtensions = new List<SwitchBoxExtensionModel>()
            };

            // The dialog is given the model marked as Added, and its returned Data is the source
            // of every row below.
            var saveState = switchBoxDialog.ShowSwitchBoxDetailDialog(model, Translation.GetTranslation("New SwitchBox"), false);
            if (saveState == null || saveState.Response != DialogResult.OK)
                return;

            List<DataRow> switchBoxRows = new List<DataRow>();
            // With no entries there is one row without a Number, so CreateSwitchBoxControl makes
            // only the Other button.
            if (!saveState.Data.SwitchBoxExtensions.Any())
            {
                var swBoxIndfoRow = dsIPManager.Tables["SwitchBox"].NewRow();
                swBoxIndfoRow["Company"] = ActiveCompany;
                swBoxIndfoRow["Extension"] = saveState.Data.Extension;
                swBoxIndfoRow["SwitchBoxName"] = saveState.Data.Name;
                swBoxIndfoRow["FailExtension"] = saveState.Data.FailExtension;
                swBoxIndfoRow["SwitchBoxComment"] = saveState.Data.Comment;
                switchBoxRows.Add(swBoxIndfoRow);
            }

            // Each entry adds one row holding its Number, GoToExtension, name and comment.
            foreach (var extension in saveState.Data.SwitchBoxExtensions)
            {
                var swBoxExtRow = dsIPManager.Tables["SwitchBox"].NewRow();
                swBoxExtRow["Company"] = ActiveCompany;
                swBoxExtRow["Extension"] = saveState.Data.Extension;
                swBoxExtRow["SwitchBoxName"] = saveState.Data.Name;
                swBoxExtRow["FailExtension"] = saveState.Data.FailExtension;
                swBoxExtRow["Number"] = extension.Number;
                swBoxExtRow["GoToExtension"] = extension.GoToExtension;
                swBoxExtRow["SwitchBoxExtensionName"] = extension.Name;
                swBoxExtRow["SwitchBoxExtensionComment"] = extension.Comment;
                switchBoxRows.Add(swBoxExtRow);
            }

            // The rows are passed as one list, matching the per-extension grouping that
            // MakeSwitchBoxes uses.
            var ctrl = CreateSwitchBoxControl(switchBoxRows);
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }

            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);
        }

        /// <summary>
        /// Adds a new calendar control from a new Calendars row.
        /// </summary>
        private void Calendars_Click(object sender, EventArgs e)
        {
            var ctrl = CreateCalendarscontrol(CreateNewRow("Calendars"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new music-on-hold control from a new Moh row.
        /// </summary>
        private void MusicOnHold_Click(object sender, EventArgs e)
        {
            var ctrl = CreateMohcontrol(CreateNewRow("Moh"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);

            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Adds a new ringtone control from a new Ringtones row.
        /// </summary>
        private void Ringtone_Click(object sender, EventArgs e)
        {
            var ctrl = CreateRingtonecontrol(CreateNewRow("Ringtones"));
            foreach (var item in ctrl.Buttons)
            {
                item.IsVisible = true;
            }
            ctrl.Location = new Point(this.Width - 150, VscrlVal + 25);
            panelHasChanges = true;
            ctrl.HasChanges = true;
            SetComponentHeight(ctrl);
            
            Event_UctlDoubleClickPbx(ctrl, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        }
        /// <summary>
        /// Opens the speed-dial editor on the shared DataSet for the active company. Only an OK
        /// result flags the panel as changed.
        /// </summary>
        private void rmiSpeedDials_Click(object sender, EventArgs e)
        {
            var frmSpeedDials = new frmSpeedDials(dsIPManager, ActiveCompany);
            frmSpeedDials.Text = Tr("Speed Dials");
            frmSpeedDials.btnImportOutlook.Text = Tr("Import Outlook Contacts");
            frmSpeedDials.Icon = this.Icon;
            if (frmSpeedDials.ShowDialog() == DialogResult.OK)
            {
                panelHasChanges = true;
            }
        }
        /// <summary>
        /// After a folder is chosen, each SIP extension whose phone type maps to the producer
        /// "snom" gets a frmSNOMsetup form built for its extension and function-key count. The form
        /// is shown, switched to its tabPhone page, exported into the chosen folder by a simulated
        /// click of btnExport, and closed, one extension at a time.
        /// </summary>
        private void rmiExportFunctionKeys_Click(object sender, EventArgs e)
        {
            if (FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                foreach (DataRow row1 in dsIPManager.Tables["SIPExtensions"].Rows)
                {
                    if (!row1["Phonetype"].Equals(DBNull.Value))
                    {
                        string PhoneType = row1["Phonetype"].ToString();
                        // Rows without a phone type are skipped above, and only an exact "snom"
                        // result from GetPhoneProducer leads to an export.
                        if (GetPhoneProducer(PhoneType) == "snom")
                        {
                            frmSNOMsetup frm = new frmSNOMsetup(dsIPManager, ActiveCompany.ToString(), Microsoft.VisualBasic.CompilerServices.Conversions.ToString(row1["Extension"]), PhoneType, language, GetPhoneFunctionKeyCount(PhoneType));
                            frm.FolderName = FolderBrowserDialog1.SelectedPath;
                            // The form is shown before its page is selected and its export button
                            // is clicked.
                            frm.Show();
                            frm.rpvSnom.SelectedPage = (RadPageViewPage)frm.rpvSnom.Controls["tabPhone"];
                            frm.btnExport.PerformClick();
                            frm.Close();
                        }
                    }
                }
            }
        }
        #endregion

        #region --- Event ---
        /// <summary>
        /// tmr stops when focus leaves the form; all three of these handlers are wired in
        /// InitializeComponent.
        /// </summary>
        private void frmIncoming_Leave(object sender, EventArgs e) => tmr.Stop();
        /// <summary>
        /// Both entering the form and getting focus start tmr again.
        /// </summary>
        private void frmIncoming_Enter(object sender, EventArgs e) => tmr.Start();
        private void frmIncoming_GotFocus(object sender, EventArgs e) => tmr.Start();
        #endregion
    }
}
