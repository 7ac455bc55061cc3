/*
 * Context-menu handlers for the PBX designer's component controls. Most handlers get a MenuItem
 * sender whose Tag is the PBXComponentNAS the menu belongs to, and open a frmPhoneNumber or setup
 * dialog. They then set HasChanges on the control, add rows to the shared dsIPManager dataset, or
 * send commands for ActiveCompany through asteriskClient. Those calls either block on
 * Task.Run(...).Result or are started without waiting, and the handler never sees replies of the
 * second kind. Buttons added to a control are kept in its Buttons list, with the member number in
 * AccessibleDescription.
 */
using Autofac;
using jalvoTra;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using ThreadSafeHandler;
using System.Drawing;
using Telerik.WinControls;
using DLLUctlNew;
using Serilog;
using Communicator.Services.DTO;
using Translations;
using Telerik.WinControls.UI.Localization;
using System.Linq;
using JavaScriptValidation;
using PhoneConfig;
using Telerik.Windows.Controls.GridView;
using ThreadState = System.Threading.ThreadState;
using Telerik.WinControls.UI.Data;
using CommonDTO;
using System.Diagnostics;
using System.Threading;
using System.Text.RegularExpressions;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Interfaces.WebSockets;
using Communicator.Light.Client.Responses;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VirtualPBXNew
{
    public abstract partial class VpbxStart : mdiChild
    {
        /// <summary>
        /// Detaches button handlers from every control created for one panel. PanelRad maps to
        /// CreatedPbxControls and pnlUnused to CreatedUnusedPbxControls; any other control leaves
        /// everything untouched. A null list and null entries are skipped.
        /// </summary>
        internal void RemoveHandlers(Control Cntrl)
        {
            if (Cntrl == this.PanelRad)
            {
                if (CreatedPbxControls != null)
                {
                    for (int i = 0, loopTo = this.CreatedPbxControls.Count - 1; i <= loopTo; i++)
                    {
                        if (CreatedPbxControls[i] is not null)

                            removeHandlersToUserControl(this.CreatedPbxControls[i]);
                    }
                }
            }

            if (Cntrl == this.pnlUnused)
            {
                if (CreatedUnusedPbxControls != null)
                {
                    for (int i = 0, loopTo1 = this.CreatedUnusedPbxControls.Count - 1; i <= loopTo1; i++)
                    {
                        if (CreatedUnusedPbxControls[i] is not null)

                            removeHandlersToUserControl(this.CreatedUnusedPbxControls[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Renames an extension on every button of the placed controls. For example, moving 201 to
        /// 205 sets AccessibleDescription "201" to "205" on each matching button and sets
        /// HasChanges on its control. Only CreatedPbxControls is searched, not the unused panel.
        /// </summary>
        internal void ChangeExtensionOnBtn(string fromExtension, string ToExtension)
        {
            if (this.CreatedPbxControls != null)
            {
                for (int n = 0, loopTo = this.CreatedPbxControls.Count - 1; n <= loopTo; n++)
                {
                    var Buttons = this.CreatedPbxControls[n].Buttons;
                    if (Buttons != null)
                    {
                        for (int u = 0, loopTo1 = Buttons.Count - 1; u <= loopTo1; u++)
                        {
                            if (Buttons[u] is not null)

                            {
                                // Null on either side compares as an empty string, so a null
                                // fromExtension matches buttons whose description is null or
                                // empty.
                                if ((Buttons[u].AccessibleDescription ?? "") == (fromExtension ?? ""))
                                {
                                    Buttons[u].AccessibleDescription = ToExtension;
                                    this.CreatedPbxControls[n].HasChanges = true;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Adds an LCR member by first appending an empty button and then asking for the number. On
        /// OK the button keeps the typed number. When the dialog is cancelled or left empty, the
        /// button is removed and the control shrinks by 24.
        /// </summary>
        internal void Event_LCRFilterBtnAdd(object sender, EventArgs e)
        {
            var Uctl = (PBXComponentNAS)((MenuItem)sender).Tag;
            var Btn = this.AddBtnToUctl(Uctl, "LCRMember");
            var frm = new frmPhoneNumber();
            frm.Text = this.Tr("Phone Number");
            {
                ref var withBlock = ref frm;
                withBlock.lblPriority.Text = this.Tr("Priority");
                withBlock.lblPhoneNumber.Text = this.Tr("Phone Number");
                withBlock.btnCancel.Text = this.Tr("Cancel");
                withBlock.btnOK.Text = this.Tr("OK");
                withBlock.Icon = this.Icon;
                if (withBlock.ShowDialog() == DialogResult.OK)
                {
                    // HasChanges is set on OK even when an empty entry removes the button again.
                    Uctl.HasChanges = true;
                    if (!string.IsNullOrEmpty(withBlock.txtPhoneNumber.Text))
                    {
                        Btn.Text = withBlock.txtPhoneNumber.Text;
                    }
                    else
                    {
                        Uctl.Buttons.Remove(Btn);
                        Uctl.Height -= 24;
                    }
                }
                else
                {
                    Uctl.Buttons.Remove(Btn);
                    Uctl.Height -= 24;
                }
            }
        }

        /// <summary>
        /// Copies the control's extension; Clipboard.SetText throws when given null or an empty
        /// string.
        /// </summary>
        internal void Event_DDICopyNumber(object sender, EventArgs e)
        {
            var Uctl = (PBXComponentNAS)((MenuItem)sender).Tag;
            Clipboard.SetText(Uctl.Extension);
        }

        /// <summary>
        /// The extension is passed to Helper.DialNumber as both of its arguments.
        /// </summary>
        internal void Event_MakeCall(object sender, EventArgs e)
        {
            var Uctl = (PBXComponentNAS)((MenuItem)sender).Tag;
            Helper.DialNumber(Uctl.Extension, Uctl.Extension);
        }

        /// <summary>
        /// Adds a queue member. The dialog always offers a priority, and offers a position only for
        /// queues whose Strategy parameter maps to "linear" or "rrordered" through
        /// GetQueueStrategyNameFromDesc. The typed number is checked character by character and
        /// resolved with findExtension, where unknown numbers count as External. It is then checked
        /// by QueueMemberCanBeAdd and sent to asteriskClient, and the handler blocks until the call
        /// returns. No button is added here.
        /// </summary>
        internal void Event_QueueMemberBtnAdd(object sender, EventArgs e)
        {
            var Uctl = (PBXComponentNAS)((MenuItem)sender).Tag;
            var frm = new frmPhoneNumber();
            frm.Text = this.Tr("Phone Number");
            {
                ref var withBlock = ref frm;
                withBlock.lblPriority.Text = this.Tr("Priority");
                withBlock.lblPhoneNumber.Text = this.Tr("Phone Number");
                withBlock.chkPosition.Text = this.Tr("Position");
                withBlock.btnCancel.Text = this.Tr("Cancel");
                withBlock.btnOK.Text = this.Tr("OK");
                withBlock.pnlPriority.Visible = true;
                bool isLinear = false;
                // Only the first Parameters row named Strategy is read; a queue without one stays
                // non-linear.
                foreach (DataRow Row in Uctl.PropertyDataset.Tables["Parameters"].Rows)
                {
                    if (Operators.ConditionalCompareObjectEqual(Row["Name"], "Strategy", false))
                    {
                        if (GetQueueStrategyNameFromDesc(Conversions.ToString(Row["Value"])) == "linear" | GetQueueStrategyNameFromDesc(Conversions.ToString(Row["Value"])) == "rrordered")
                        {
                            isLinear = true;
                        }
                        break;
                    }
                }

                // Existing members are the buttons named QueueMember. With 3 of them the highest
                // selectable position is 4; with none the position panel is disabled.
                int QueueCount = Uctl.Buttons.Where(p => p.Name == "QueueMember").ToList().Count;
                withBlock.pnlPosition.Visible = isLinear;
                if (QueueCount == 0)
                {
                    withBlock.pnlPosition.Enabled = false;
                }

                withBlock.numPosition.Maximum = QueueCount + 1;
                withBlock.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    // The control is flagged as changed on OK before the number is checked, so an
                    // empty or rejected entry still leaves HasChanges set.
                    Uctl.HasChanges = true;
                    if (string.IsNullOrEmpty(withBlock.txtPhoneNumber.Text))
                    {
                        return;
                    }
                    string VarUserInputText = withBlock.txtPhoneNumber.Text;
                    // Any character other than +, * and the digits, such as a space or dash,
                    // aborts with an error message.
                    for (int i = 0; i < VarUserInputText.Length; i++)
                    {
                        char c = VarUserInputText[i];
                        if (!"+*0123456789".Contains(Conversions.ToString(c)))
                        {
                            RadMessageBox.Show(this.Tr("You can enter only this characters '+*0123456789'"), this.Tr("Error"), MessageBoxButtons.OK, RadMessageIcon.Error);
                            return;
                        }
                    }
                    PBXComponentNAS item = findExtension(withBlock.txtPhoneNumber.Text, true, true, true);
                    if (item is null)
                    {
                        item = new PBXComponentNAS { Type = "External" };
                    }

                    if (QueueMemberCanBeAdd(item.Type, withBlock.txtPhoneNumber.Text))
                    {
                        int Position;
                        // A mobile member is added by its stored Mobile value rather than by the
                        // typed text.
                        object Ext = Interaction.IIf(item.Type == "MobileNumbers", item.Mobile, withBlock.txtPhoneNumber.Text);
                        string que = Uctl.Extension;

                        // The explicit position is used only for linear queues with Position
                        // ticked; otherwise AddMemberToQueue is called without a position.
                        if (isLinear & withBlock.chkPosition.Checked)
                        {
                            Position = (int)Math.Round(withBlock.numPosition.Value);
                            var response = Task.Run(async () => await this.asteriskClient.AddMemberToLinearQueue(ActiveCompany, que, Conversions.ToString(Ext), Position,
                                (int)Math.Round(frm.numPriority.Value))).Result;
                        }
                        else
                        {
                            var response = Task.Run(async () => await this.asteriskClient.AddMemberToQueue(ActiveCompany, que, Conversions.ToString(Ext),
                                (int)Math.Round(frm.numPriority.Value))).Result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a member of the given type may join a queue. MobileNumbers, LCR and
        /// SIPExtensions always pass. External numbers pass when the text contains 8 digits
        /// starting with 1-9 (e.g. "12345678"), or + or 00 followed by at least 5 digits starting
        /// with 1-9 (e.g. "+4512345"). Every other type starts as refused. Neither pattern is
        /// anchored, so the match may sit anywhere in the text.
        /// </summary>
        private bool QueueMemberCanBeAdd(string Type, string Value)
        {
            bool canAdded = true;

            // Runs only for refused values and reads and writes canAdded of the enclosing method.
            // When callForwardExpired returns a row whose Count plus 1 equals the value's length
            // plus 5, canAdded becomes true and a warning is shown. Otherwise a refusal still in
            // force is reported with the list of allowed types.
            void CheckCallForwardTarget()
            {
                var cfwdExpired = callForwardExpired(Value, ActiveCompany);
                if (cfwdExpired is not null)
                {
                    if (Operators.ConditionalCompareObjectEqual(Operators.AddObject(cfwdExpired["Count"], 1), Operators.AddObject(Value.Length, 5), false))
                    {
                        canAdded = true;
                        RadMessageBox.Show(this.Tr("External number is active as a Call Forward target, please handle the Call Forward before continuing"), this.Tr("Warning"), MessageBoxButtons.OK, RadMessageIcon.Info);
                    }
                }

                if (!canAdded)
                {
                    RadMessageBox.Show(this.Tr("You can only add SIP Extensions, LCR Number, External phone number, Mobile number or a Call Forward to a queue"), this.Tr("Error"), MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }

            // A null type is switched as an empty string and falls to default.
            switch (Type ?? "")
            {
                case "MobileNumbers":
                    {
                        break;
                    }
                case "LCR":
                case "SIPExtensions":
                    {
                        canAdded = true;
                        break;
                    }

                case "External":
                    {
                        canAdded = Regex.IsMatch(Value, @"[1-9][0-9]{7}") | Regex.IsMatch(Value, @"(\+|00)[1-9][0-9]{4,}");
                        if (!canAdded)
                        {
                            CheckCallForwardTarget();
                        }

                        break;
                    }

                default:
                    {
                        canAdded = false;
                        CheckCallForwardTarget();
                        break;
                    }
            }

            return canAdded;
        }

        /// <summary>
        /// Event-handler-shaped entry that calls the member add with no extension, so the dialog is
        /// shown.
        /// </summary>
        internal void Event_PageGroupMemberBtnAddEvent(object sender, EventArgs e)
        {
            this.Event_PageGroupMemberBtnAdd(sender, e);
        }

        /// <summary>
        /// Adds a page-group member in one of two ways. From the menu, the user picks from SIP
        /// extensions not yet in the group. When called with the control itself as sender and an
        /// Extension, the dialog is skipped. The chosen member gets a button on the page group
        /// control, and the two are linked both ways through Tag.
        /// </summary>
        internal void Event_PageGroupMemberBtnAdd(object sender, EventArgs e, string Extension = "")
        {
            PBXComponentNAS Uctl;
            if (sender is MenuItem)
            {
                var Mi = (MenuItem)sender;
                Uctl = (PBXComponentNAS)Mi.Tag;
            }
            else
            {
                Uctl = (PBXComponentNAS)(sender);
            }

            var frm = new frmPhoneNumber();
            {
                ref var withBlock = ref frm;
                withBlock.lblPhoneNumber.Visible = false;
                withBlock.txtPhoneNumber.Visible = false;
                withBlock.lblExtension.Text = this.Tr("Extensions");
                withBlock.lblExtension.Visible = true;
                withBlock.cmbPhones.Visible = true;
                withBlock.Text = this.Tr("Phone Number");
                withBlock.lblPhoneNumber.Visible = false;
                withBlock.btnCancel.Text = this.Tr("Cancel");
                withBlock.btnOK.Text = this.Tr("OK");
                var PropertyDataset = Uctl.PropertyDataset;
                // The group id comes from the first Parameters row of the control's properties.
                int PageGroupID = Conversions.ToInteger(PropertyDataset.Tables["Parameters"].Rows[0]["ID"]);
                var r = dsIPManager.Tables["SIPExtensions"].Rows;
                foreach (DataRow row in r)
                {
                    object Ext = row["Extension"];
                    // Extensions already present in PageGroupMembers for this group are left out
                    // of the list.
                    var found = dsIPManager.Tables["PageGroupMembers"].Select("PageGroupID = " + PageGroupID + " And Extension = " + Convert.ToInt32(Ext));
                    if (found.Count() > 0)
                        continue;
                    if (!row["Name"].Equals(DBNull.Value))
                    {
                        // Items show "Extension - Name" when a name exists and carry the bare
                        // extension as their value.
                        Ext = Operators.ConcatenateObject(Operators.ConcatenateObject(row["Extension"], " - "), row["Name"]);
                    }

                    var item = new RadListDataItem(Conversions.ToString(Ext), row["Extension"]);
                    withBlock.cmbPhones.Items.Add(item);
                }

                withBlock.Height = 160;
                withBlock.pnlPriority.Visible = false;
                // The dialog opens only when no extension was passed and there is something to
                // pick. Otherwise the result is forced to OK: a passed extension is used directly,
                // and an empty one with nothing to pick ends at the return below.
                if (string.IsNullOrEmpty(Extension) && withBlock.cmbPhones.Items.Count > 0)
                {
                    withBlock.IsComeFromPaging = true;
                    withBlock.ShowDialog();
                }
                else
                {
                    withBlock.DialogResult = DialogResult.OK;
                    withBlock.txtPhoneNumber.Text = Extension;
                }

                if (withBlock.DialogResult == DialogResult.OK)
                {
                    if (withBlock.cmbPhones.SelectedItem is not null)
                    {
                        Extension = withBlock.cmbPhones.SelectedItem.Value.ToString();
                    }
                    else if (string.IsNullOrEmpty(Extension))
                    {
                        return;
                    }

                    Uctl.HasChanges = true;
                    PBXComponentNAS item = findExtension(Extension, true, false, false);
                    if (item is null)
                    {
                        item = this.CreateExternalPhoneControl(Extension);
                    }

                    // Only SIP extensions, external numbers and mobile numbers become members;
                    // other types found by findExtension are ignored without a message.
                    if ((item.Type == "SIPExtensions" | item.Type == "External") | item.Type == "MobileNumbers")
                    {
                        var Btn = AddBtnToUctl(Uctl, "PageGroupMember");
                        Btn.Text = "No Member";
                        string AccDescription = Extension;
                        // A control still on the unused panel is added to CreatedPbxControls so it
                        // is treated as placed.
                        if (item.Parent.Equals(this.pnlUnused))
                        {
                            this.CreatedPbxControls.Add(item);
                        }

                        item.Tag = Btn;
                        Btn.Tag = item;
                        Btn.AccessibleDescription = AccDescription;
                        Btn.Text = AccDescription;
                        Btn.IsVisible = true;

                        // A PageGroupMembers row is written only for a pick from the list; a
                        // member passed in as Extension gets a button but no new row. The control
                        // tree is rebuilt unless isStarting is set.
                        if (withBlock.cmbPhones.SelectedItem is not null)
                        {
                            var R = dsIPManager.Tables["PageGroupMembers"].NewRow();
                            R["Company"] = ActiveCompany;
                            R["PageGroupID"] = PageGroupID;
                            R["Extension"] = AccDescription;
                            dsIPManager.Tables["PageGroupMembers"].Rows.Add(R);
                            if (!isStarting)
                            {
                                this.ThreadSafeInvoker(this.MakePbxControlTree);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores saved control positions from the setup XML file when it exists. Rows are chosen
        /// by company and by the selected DDI, or a null DDI when none is selected. They are also
        /// matched on the panel (0 for incoming, 1 otherwise) and on the ConnectToPBX menu state
        /// written as "True" or "False".
        /// </summary>
        internal void GetSetup_Click(object sender, EventArgs e)
        {
            var SetUpDs = this.Createds();
            if (File.Exists(Conversions.ToString(SetUpFilename)))
            {
                SetUpDs.ReadXml(SetUpFilename);
            }

            DataRow[] SetUp;
            int Panel = -1;
            if (!IsIncomingPanel)
            {
                Panel = 1;
            }
            else
            {
                Panel = 0;
            }

            if (rCmbDDI.SelectedItem is null)
                SetUp = SetUpDs.Tables[0].Select("Company = '" + this.ActiveCompany + "' AND DDI IS NULL AND Panel = " + Panel + " AND ConnectToPBX = '" + rmiConnectToPBX.IsChecked.ToString() + "'");
            else
                SetUp = SetUpDs.Tables[0].Select("Company = '" + ActiveCompany + "' AND DDI = '" + rCmbDDI.SelectedItem.Text + "' AND Panel = " + Panel + " AND ConnectToPBX = '" + rmiConnectToPBX.IsChecked.ToString() + "'");

            foreach (DataRow D in SetUp)
            {
                // Rows whose extension no longer matches a control are skipped.
                PBXComponentNAS item = findExtension(Conversions.ToString(D["Extension"]), true, false, false);
                if (item is not null)
                {
                    item.Location.X = Conversions.ToInteger(D["Left"]);
                    item.Location.Y = Conversions.ToInteger(D["top"]);
                }
            }

            pStart = pEnd;
            activePanel.Invalidate();
        }

        /// <summary>
        /// Turns call forwarding on or off for the control's number; the menu item's Checked state
        /// means forwarding is currently on. Checked removes the forward, first updating the
        /// employee state entry when an action is scheduled. Unchecked asks for a target and an end
        /// time. Requests go out only while websocket is set and are started without waiting for
        /// the reply.
        /// </summary>
        internal void Event_CFWD(object sender, EventArgs e)
        {
            var oSender = (MenuItem)sender;
            var Uctl = (PBXComponentNAS)oSender.Tag;

            string fromExtension = Uctl.Extension;
            // A mobile control forwards its Mobile number, taken only when exactly one
            // MobileNumbers row matches; otherwise the extension is used.
            if (Uctl.Type == "MobileNumbers")
            {
                var foundVm = dsIPManager.Tables["MobileNumbers"].Select("Extension = '" + Uctl.Extension + "'");
                if (foundVm.Count() == 1)
                {
                    fromExtension = foundVm[0]["Mobile"].ToString();
                }
            }

            DateTime cfwdExpirationDate = default;
            if (websocket is not null)
            {
                if ((oSender).Checked)
                {
                    if (Uctl.HasScheduledAction)
                    {
                        UpdateEmployeeStateEntry(fromExtension);
                    }

                    Task.Run(async () => await asteriskClient.RemoveCallForward(ActiveCompany, fromExtension));

                    // The removal is logged with target "0" and schedule id 0.
                    Task.Run(async () => await asteriskClient.LogCallForwardPBX(ActiveCompany, PBX_EMPLOYEE_CFWD, fromExtension, "0", 0, true));
                }
                else
                {
                    // Return the format of the today date for compare with selected date from the dialog and prevent from creating new scheduled actions
                    string todayDate = DateTime.UtcNow.ToString("dd.MM.yyyy HH:mm tt");

                    var frm = new frmPhoneNumber();
                    frm.Text = this.Tr("Phone Number");
                    {
                        ref var withBlock = ref frm;
                        withBlock.lblPriority.Text = this.Tr("Priority");
                        withBlock.lblPhoneNumber.Text = this.Tr("Phone Number");
                        withBlock.btnCancel.Text = this.Tr("Cancel");
                        withBlock.btnOK.Text = this.Tr("OK");
                        withBlock.chkSchedule.Visible = true;
                        withBlock.Icon = this.Icon;
                        // Set format for the CFWD picker 
                        withBlock.timePickerCFWD.Format = DateTimePickerFormat.Custom;
                        withBlock.timePickerCFWD.CustomFormat = "dd.MM.yyyy HH:mm";

                        if (withBlock.ShowDialog() == DialogResult.OK)
                        {
                            // The picker value is treated as local time and converted to UTC
                            // before it is compared or saved.
                            cfwdExpirationDate = withBlock.timePickerCFWD.Value.ToUniversalTime();

                            var savedScheduleID = 0;
                            // Check if "schedule" checkbox is checked and selected picker date is not today
                            if (withBlock.chkSchedule.CheckState == CheckState.Checked && cfwdExpirationDate.ToString("dd.MM.yyyy HH:mm tt") != todayDate)
                            {
                                // The two strings are equal only when the picked time falls in the
                                // current UTC minute (e.g. now 14:30, picked 14:30). Any other
                                // minute with Schedule ticked creates a schedule before the
                                // forward is set.
                                savedScheduleID = SetSchedule(cfwdExpirationDate, fromExtension, withBlock.txtPhoneNumber.Text);

                                Task.Run(async () => await asteriskClient.SetCallForward(ActiveCompany, fromExtension, frm.txtPhoneNumber.Text));
                            }
                            else
                            {
                                Task.Run(async () => await asteriskClient.SetCallForward(ActiveCompany, fromExtension, frm.txtPhoneNumber.Text));
                            }

                            // The log gets the saved schedule id, which stays 0 when no schedule
                            // was made or saving it failed.
                            Task.Run(async () => await asteriskClient.LogCallForwardPBX(ActiveCompany, PBX_EMPLOYEE_CFWD, fromExtension, frm.txtPhoneNumber.Text, savedScheduleID, false));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves a schedule that ends the forward at the given UTC time and returns its id.
        /// NextStartUTC drops the seconds, e.g. 14:30:45 becomes 14:30:00. Returns 0 when
        /// communicatorClient is null or when saving throws, and the error is logged.
        /// </summary>
        private int SetSchedule(DateTime cfwdExpirationDate, string fromExtension, string toExtension)
        {
            var savedScheduleID = 0;
            try
            {
                if (this.communicatorClient is not null)
                {
                    var scheduleAction = new EmployeeStateSchedule
                    {
                        EmployeeID = PBX_EMPLOYEE_CFWD,
                        CompanyID = ActiveCompany,
                        PlannedEndTime = cfwdExpirationDate,
                        NextStartUTC = cfwdExpirationDate.AddSeconds(-cfwdExpirationDate.Second)
                    };

                    var cfwdScheduler = new ExtensionActionScheduleHandler(scheduleAction);
                    cfwdScheduler.AddCFWDAction(fromExtension, toExtension);

                    var cfwdScheduleSavedResult = Task.Run(async () => await communicatorClient.SaveEmployeeStateSchedule2(scheduleAction)).Result;
                    savedScheduleID = cfwdScheduleSavedResult.Data;
                }
            }
            catch (Exception ex)
            {
                Logger.Log.Error(ex, "Could save schedule for call forward");
            }

            return savedScheduleID;
        }

        /// <summary>
        /// Opens the function-key setup form for the control's extension. The menu item name is
        /// passed to the form and to GetPhoneFunctionKeyCount, and the name "760" also turns on
        /// LineKeys. HasChanges is set only when the form returns OK.
        /// </summary>
        internal void Event_FunctionKeys(object sender, EventArgs e)
        {
            var Mi = (MenuItem)sender;
            var Uctl = (PBXComponentNAS)Mi.Tag;
            if (Uctl is object)
            {
                var Companies = dsIPManager.Tables["Companies"].Rows.OfType<DataRow>();

                // Takes the language of the Companies row whose ID equals ActiveCompany, falling
                // back to "da" when there is no such row. The result also overwrites the shared
                // language field.
                language = Conversions.ToString(Companies.Where(p => Operators.ConditionalCompareObjectEqual(p["ID"], ActiveCompany, false)).Count() > 0 ? Companies.Where(p => Operators.ConditionalCompareObjectEqual(p["ID"], ActiveCompany, false)).ElementAtOrDefault(0)["Language"] : "da");
                var frm = new frmSNOMsetup(dsIPManager, ActiveCompany.ToString(), Uctl.Extension, Mi.Name, language, GetPhoneFunctionKeyCount(Mi.Name));
                if (Mi.Name == "760")
                {
                    frm.LineKeys = true;
                }

                frm.tabPhone.Text = this.Tr("Phone");
                frm.rpvSnom.Text = this.Tr("Function Keys");
                frm.lblLanguage.Text = this.Tr("Language");
                frm.lblTimeZone.Text = this.Tr("Time Zone");
                frm.lblRinger.Text = this.Tr(frm.lblRinger.Text);
                frm.chk24HourFormat.Text = this.Tr("Time as 24 Hour Format");
                frm.chkCallWaiting.Text = this.Tr("Call Waiting");
                frm.chkShowMissedCalls.Text = this.Tr(frm.chkShowMissedCalls.Text);
                frm.btnExport.Text = this.Tr("Export");
                frm.btnClear.Text = this.Tr("Clear");
                frm.btnFill.Text = this.Tr("Fill");
                frm.btnOK.Text = this.Tr("OK");
                frm.btnCancel.Text = this.Tr("Cancel");
                frm.Icon = this.Icon;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    Uctl.HasChanges = true;
                }
            }
        }

        /// <summary>
        /// Stores the current time as Unix seconds (a time 100 seconds after the epoch gives 100)
        /// in HandsetRegistrationStart on the extension's SIPExtensions row. It then asks
        /// asteriskClient to reload that extension and blocks until it answers. The reload is
        /// requested only after the database write has run.
        /// </summary>
        internal void Event_ActiveHandsetRegistration(object sender, EventArgs e)
        {
            var oSender = (MenuItem)sender;
            var Uctl = (PBXComponentNAS)oSender.Tag;

            int utcTimeToBeSaved = (int)Math.Round((DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);

            MDIMain.ExecuteNonQuery("UPDATE [PBXdata].[dbo].[SIPExtensions] SET HandsetRegistrationStart = @uTime WHERE Company=@companyID And Extension=@extension", "@uTime", "@companyID", "@extension", utcTimeToBeSaved, ActiveCompany, Uctl.Extension);

            var response = Task.Run(async () => await asteriskClient.ReloadExtension(ActiveCompany, Uctl.Extension)).Result;
        }

        internal void Event_ConnectIP(object sender, EventArgs e)
        {
            var Uctl = (PBXComponentNAS)((MenuItem)sender).Tag;
            if (Uctl is object)
            {
                string Hostname = Uctl.CntxMenu.MenuItems["Connect"].Text;
                int Pos = Hostname.IndexOf(":");
                Hostname = Hostname.Substring((Pos + 2));
                Hostname = "http://" + Hostname;
                if (!string.IsNullOrEmpty(Hostname))

                {
                    Process.Start(Hostname);
                }
            }
        }

        /// <summary>
        /// The checked item sends leg "1" and the unchecked item sends "2"; the request is not
        /// awaited.
        /// </summary>
        internal void Event_ToggleSwitchLeg(object sender, EventArgs e)
        {
            var oSender = (MenuItem)sender;
            var Uctl = (PBXComponentNAS)oSender.Tag;
            string switchExtension = Uctl.Extension;
            string switchLeg = "";
            if (oSender.Checked)
            {
                switchLeg = "1";
                Task.Run(async () => await asteriskClient.ToggleSwitchLeg(ActiveCompany, switchExtension, switchLeg));
            }
            else
            {
                switchLeg = "2";
                Task.Run(async () => await asteriskClient.ToggleSwitchLeg(ActiveCompany, switchExtension, switchLeg));
            }
        }

        /// <summary>
        /// Switches do-not-disturb: a checked item means DND is on and removes it, otherwise DND is
        /// set. Mobile controls use their Mobile number when exactly one row matches, and nothing
        /// is sent while asteriskClient is null. Removal is not awaited, while setting blocks.
        /// </summary>
        internal void Event_DND(object sender, EventArgs e)
        {
            var oSender = (MenuItem)sender;
            var Uctl = (PBXComponentNAS)oSender.Tag;
            string DNDNumber = Uctl.Extension;
            if (Uctl.Type == "MobileNumbers")
            {
                var foundVm = dsIPManager.Tables["MobileNumbers"].Select("Extension = '" + Uctl.Extension + "'");
                if (foundVm.Count() == 1)
                {
                    DNDNumber = foundVm[0]["Mobile"].ToString();
                }
            }

            if (asteriskClient is not null)
            {
                if ((oSender).Checked)
                {
                    Task.Run(async () => await asteriskClient.RemoveDND(ActiveCompany, DNDNumber.ToString()));
                }
                else
                {
                    var response = Task.Run(async () => await asteriskClient.SetDND(ActiveCompany, DNDNumber.ToString())).Result;
                }
            }
        }

        /// <summary>
        /// Same toggle for pause, except that both calls block and a failed reply shows the fault's
        /// error text.
        /// </summary>
        internal void Event_Pause(object sender, EventArgs e)
        {
            var oSender = (MenuItem)sender;
            var Uctl = (PBXComponentNAS)oSender.Tag;
            string pauseNumber = Uctl.Extension;
            if (Uctl.Type == "MobileNumbers")
            {
                var foundVm = dsIPManager.Tables["MobileNumbers"].Select("Extension = '" + Uctl.Extension + "'");
                if (foundVm.Count() == 1)
                {
                    pauseNumber = foundVm[0]["Mobile"].ToString();
                }
            }

            if (asteriskClient is not null)
            {
                RestResponse<bool> response;
                if ((oSender).Checked)
                {
                    response = Task.Run(async () => await asteriskClient.RemovePause(ActiveCompany, pauseNumber.ToString())).Result;
                }
                else
                {
                    response = Task.Run(async () => await asteriskClient.SetPause(ActiveCompany, pauseNumber.ToString())).Result;
                }
                if (!response.Success)
                    RadMessageBox.Show(response.Fault.Error, Translations.Translation.GetTranslation("Error"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }
    }
}
