/*
 * Wires the PBX designer's ribbon, hover feedback and layout saving into the form. It resolves the
 * REST and websocket clients from the shared container and binds ribbon items by caption, adding
 * DDI and company-location dropdowns to the incoming panel. A timer tick hit-tests the cursor
 * against drawn components and their buttons: it highlights the hovered one, restores the one left
 * behind, and shows tooltips whose text btnMouseEnter builds. Phone-type helpers read the
 * "phonetypes" table. SaveSetup_Click keeps one layout per company, DDI, panel and connect flag in
 * an XML file.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls.Layouts;

namespace VirtualPBXNew;

public abstract partial class VpbxStart : jalvoTra.mdiChild
{
    private void CreateLightComunicatorRestClients()
    {

        // The three clients come from the container rather than being constructed here, so their
        // configuration lives wherever the container is set up.
        asteriskClient = jalvoTra.IOC.diContainer.Resolve<Communicator.Light.Client.Interfaces.Clients.IAsteriskClient>();
        communicatorClient = jalvoTra.IOC.diContainer.Resolve<Communicator.Light.Client.Interfaces.Clients.ICommunicatorClient>();
        websocket = jalvoTra.IOC.diContainer.Resolve<Communicator.Light.Client.Interfaces.WebSockets.IAsteriskWebsocket>();
        // Handlers are attached right after resolving, so connect and disconnect notifications
        // from the websocket reach connection_OnConnected and connection_OnDisconnected on this
        // form.
        websocket.OnConnectedEvent += new Communicator.Light.Client.Delegations.OnConnected(connection_OnConnected);
        websocket.OnDisconnectedEvent += new Communicator.Light.Client.Delegations.OnDisconnected(connection_OnDisconnected);
    }
    private void activePanel_MouseLeave(object sender, EventArgs e)
    {
        // Stopping tmr halts the hover hit-testing in Event_TimerTick while the pointer is off the
        // panel; OnRefreshBySearchBox starts it again.
        tmr.Stop();
    }
    /// <summary>
    /// This procedures Handles ScrollBars
    /// </summary>
    private void HandleScrollBars(object sender, ScrollEventArgs e)
    {
        // The cached scroll offsets are what the timer's hit test and the drag arithmetic below
        // subtract or add, so they must be refreshed before either runs.
        VscrlVal = VScrl.Value;
        HscrlVal = HScrl.Value;

        // While dragging, selected components move by the vertical scroll change so they stay
        // under the cursor; if nothing is selected, the focused component moves instead. Example:
        // OldY 150, mouse Y 100, scroll from 50 to 80 gives 100+80-150 = 30 pixels down, and OldY
        // becomes 180. Only Y is adjusted; horizontal scrolling only updates HscrlVal.
        var comps = CreatedPbxControls.Where(p => p.IsSelected).ToList();
        if (comps.Count > 0 & CmpIsdraging)
        {
            for (int i = 0, loopTo = comps.Count - 1; i <= loopTo; i++)
                comps[i].Location.Y = comps[i].Location.Y + (MouseCurrent.Y + VscrlVal - OldY);
            OldY = MouseCurrent.Y + VscrlVal;
        }
        else if (FocusedComp is not null & CmpIsdraging)
        {
            FocusedComp.Location.Y += MouseCurrent.Y + VscrlVal - OldY;
            OldY = MouseCurrent.Y + VscrlVal;
        }

        // Components are painted on PanelRad, so it must be invalidated for moved positions to
        // show.
        PanelRad.Invalidate();
    }

    /// <summary>
    /// What happens when the Timer ticks
    /// </summary>
    public void Event_TimerTick(object sender, EventArgs e)
    {
        // Cursor position in the panel's client coordinates, the same space the hit tests below
        // compare against.
        var MousePosition = activePanel.PointToClient(Cursor.Position);
        // Component locations are in content coordinates, so the scroll offsets are subtracted
        // first. Example: X 500, width 100, HscrlVal 200 is hit for mouse X strictly between 300
        // and 400. When components overlap, the first in CreatedPbxControls wins.
        var myComp = CreatedPbxControls.Where(p => p.Location.X - HscrlVal < MousePosition.X & MousePosition.X < p.Location.X - HscrlVal + p.Width & MousePosition.Y > p.Location.Y - VscrlVal & MousePosition.Y < p.Location.Y - VscrlVal + p.Height).FirstOrDefault();
        if (myComp is not null)
        {
            // The same bounds test is applied to the component's buttons, but hidden buttons are
            // never hit.
            var myBtn = myComp.Buttons.Where(p => p.Location.X - HscrlVal < MousePosition.X & MousePosition.X < p.Location.X - HscrlVal + p.Width & MousePosition.Y > p.Location.Y - VscrlVal & MousePosition.Y < p.Location.Y - VscrlVal + p.Height & p.IsVisible).FirstOrDefault();
            if (myBtn is not null)
            {
                if (myBtn.Name is not null)
                {
                    // Only plain buttons still in ButtonFace get the light hover colour;
                    // QueueMember buttons and names containing "Leg" keep their own colours.
                    if (!myBtn.Name.Equals("QueueMember") && !myBtn.Name.Contains("Leg") && myBtn.BackColor == SystemColors.ButtonFace)
                    {
                        myBtn.BackColor = SystemColors.ControlLight;
                    }
                }

                if (myBtn.Tag is not null)
                {
                    // The Tag is the component the button points to. That component is painted
                    // blue, and its colour is saved in HoverTargetBgColor unless it is already
                    // blue or equal to the saved value.
                    var Btn = (DLLUctlNew.PBXComponentNAS)myBtn.Tag;
                    if (!(HoverTargetBgColor == Btn.BackColor) & Btn.BackColor != Color.Blue)
                    {
                        HoverTargetBgColor = Btn.BackColor;
                    }

                    Btn.BackColor = Color.Blue;
                    Btn.BorderColor = Color.Blue;
                }

                PanelRad.Invalidate();
                // Tooltips and restoring the old button run only when the hovered button changes,
                // so hovering one button across many ticks does not re-show the tooltip each time.
                if (!(myBtn == (object)OldHvrBtn))
                {
                    btnMouseEnter(myBtn);
                    Focus();
                    ToolTip1.Hide(PanelRad);
                    ToolTip1.Show("", PanelRad, new Point(MousePosition.X, MousePosition.Y - 100), 1000);
                    ToolTip1.Show(myBtn.ToolTipText, PanelRad, new Point(MousePosition.X, MousePosition.Y + 10), 2000);
                    OldHoveredComp = myComp;
                    // The previously hovered button goes back to ButtonFace, and its target
                    // component gets HoverTargetBgColor and a black border.
                    if (OldHvrBtn is not null)
                    {
                        if (OldHvrBtn.Name is not null)
                        {
                            if (!OldHvrBtn.Name.Equals("QueueMember") && !OldHvrBtn.Name.Contains("Leg") && OldHvrBtn.BackColor == SystemColors.ControlLight)
                            {
                                OldHvrBtn.BackColor = SystemColors.ButtonFace;
                            }
                        }

                        if (OldHvrBtn.Tag is not null)
                        {
                            var Btn = (DLLUctlNew.PBXComponentNAS)OldHvrBtn.Tag;
                            Btn.BackColor = HoverTargetBgColor;
                            Btn.BorderColor = Color.Black;
                        }

                        PanelRad.Invalidate();
                    }

                    // OldHvrBtn is the only record of what is highlighted; every branch below
                    // reads it to undo the highlight.
                    OldHvrBtn = myBtn;
                    myBtn = null;
                }
            }
            else
            {
                // The pointer is on a component but on none of its buttons, so any button
                // highlight is undone. The component tooltip is shown only when the component
                // itself changed.
                if (OldHvrBtn is not null)
                {
                    if (OldHvrBtn.Name is not null)
                    {
                        if (!OldHvrBtn.Name.Equals("QueueMember") && !OldHvrBtn.Name.Contains("Leg") && OldHvrBtn.BackColor == SystemColors.ControlLight)
                        {
                            OldHvrBtn.BackColor = SystemColors.ButtonFace;
                        }
                    }

                    if (OldHvrBtn.Tag is not null)
                    {
                        var Btn = (DLLUctlNew.PBXComponentNAS)OldHvrBtn.Tag;
                        Btn.BackColor = HoverTargetBgColor;
                        Btn.BorderColor = Color.Black;
                    }

                    PanelRad.Invalidate();
                }

                OldHvrBtn = null;
                if (!(myComp == (object)OldHoveredComp))
                {
                    OldHoveredComp = myComp;
                    Focus();
                    ToolTip1.Hide(PanelRad);
                    ToolTip1.Show("", PanelRad, new Point(MousePosition.X, MousePosition.Y - 100), 1000);
                    ToolTip1.Show(myComp.ToolTipText, PanelRad, new Point(MousePosition.X + 10, MousePosition.Y + 10), 2000);
                }
            }
        }
        else
        {
            // The pointer is over empty space, so both trackers are cleared; entering any
            // component again will then show its tooltip.
            if (OldHvrBtn is not null)
            {
                if (OldHvrBtn.Name is not null)
                {
                    if (!OldHvrBtn.Name.Equals("QueueMember") && !OldHvrBtn.Name.Contains("Leg") && OldHvrBtn.BackColor == SystemColors.ControlLight)
                    {
                        OldHvrBtn.BackColor = SystemColors.ButtonFace;
                    }
                }

                if (OldHvrBtn.Tag is not null)
                {
                    var Btn = (DLLUctlNew.PBXComponentNAS)OldHvrBtn.Tag;
                    Btn.BackColor = HoverTargetBgColor;
                    Btn.BorderColor = Color.Black;
                }

                PanelRad.Invalidate();
            }

            OldHvrBtn = null;
            OldHoveredComp = null;
        }
    }
    public void btnMouseEnter(DLLUctlNew.PBXButtonNAS btn)
    {
        // Together with the type check below, only buttons whose Tag is a PBXComponentNAS get
        // text; a null Tag fails that check too.
        if (btn.Tag is null && btn.Parent.Type != "Dates" && btn.Parent.Type != "OpeningHours")
            return;

        if (!(btn.Tag is DLLUctlNew.PBXComponentNAS))
            return;
        var myTag = (DLLUctlNew.PBXComponentNAS)btn.Tag;
        if (btn.Parent.Type == "Dates" || btn.Parent.Type == "OpeningHours")
        {
            var tmpBtn = btn;
            string txt = "";

            if (myTag is not null)
            {
                // The header is the translated target type plus the button's
                // AccessibleDescription, followed by a blank line.
                txt = Tr(myTag.Type) + " " + btn.AccessibleDescription + Environment.NewLine + Environment.NewLine;
            }

            // The last button of a Dates or OpeningHours component gets only the header; the
            // others add the row's comment and their time details.
            if (tmpBtn.Parent.Buttons.Last() != (object)tmpBtn)
            {
                if (!string.IsNullOrWhiteSpace(tmpBtn.Row["Comment"].ToString()))
                {
                    txt += tmpBtn.Row["Comment"].ToString() + Environment.NewLine;
                }

                if (tmpBtn.IsOpeningHoursButton)
                {
                    // Opening-hours buttons take their schedule text from GetDateText; date
                    // buttons list the translated from and to values from their row.
                    txt = Conversions.ToString(txt + GetDateText(tmpBtn.Row)?.ToString());
                }
                else if (tmpBtn.IsDateButton)
                {
                    txt += Tr("DateTimeFrom") + " : " + tmpBtn.Row["DateTimeFrom"].ToString() + Environment.NewLine;
                    txt += Tr("DateTimeTo") + " : " + tmpBtn.Row["DateTimeTo"].ToString() + Environment.NewLine;
                }
            }

            if (string.IsNullOrWhiteSpace(txt))
            {
                btn.ToolTipText = "";
            }
            else
            {
                btn.ToolTipText = txt;
            }
        }
        else
        {
            string txt;
            txt = Tr(myTag.Type) + " " + btn.AccessibleDescription;
            // "BUD" buttons get a second line naming the busy, unavailable and DND target.
            if (btn.Name == "BUD")
            {
                txt += Environment.NewLine + "Busy,Unavailable, DND => " + btn.AccessibleDescription;
            }

            btn.ToolTipText = txt;
        }
    }
    public string GetPhoneProducer(string phonetype)
    {
        // Returns the trimmed producer, or null when the type is unknown or the field is DBNull.
        var tmpPhoneTypeRow = GetPhoneTypeRow(phonetype);
        if (tmpPhoneTypeRow is not null && tmpPhoneTypeRow["Producer"] is not DBNull)
        {
            return tmpPhoneTypeRow["Producer"].ToString().Trim();
        }
        else
            return null;
    }
    public string GetPhoneFunctionKeyCountOnly(string phonetype)
    {
        // Returns the function-key count as text, or "0" when the type is unknown or the count is
        // DBNull.
        var tmpPhoneTypeRow = GetPhoneTypeRow(phonetype);
        if (tmpPhoneTypeRow is not null && tmpPhoneTypeRow["FuncKeyCount"] is not DBNull)
        {
            return tmpPhoneTypeRow.Field<int>("FuncKeyCount").ToString();
        }
        else
            return 0.ToString();
    }
    public int GetPhoneFunctionKeyCount(string phonetype)
    {
        // Sums function keys and side-car count. Example: FuncKeyCount 6 and SideCarCount 2 give
        // 8. A SideCarCount that does not parse adds 0, but a FuncKeyCount that is not integer
        // text makes int.Parse throw. An unknown type returns 5.
        var tmpPhoneTypeRow = GetPhoneTypeRow(phonetype);
        if (tmpPhoneTypeRow is not null && tmpPhoneTypeRow["FuncKeyCount"] is not DBNull)
        {
            string FuncKeyCount = tmpPhoneTypeRow["FuncKeyCount"] == null ? "0" : tmpPhoneTypeRow["FuncKeyCount"].ToString();
            int iResult = int.Parse(FuncKeyCount);
            if (tmpPhoneTypeRow["SideCarCount"].Equals(DBNull.Value) == false)
            {
                int temp;
                Int32.TryParse(tmpPhoneTypeRow["SideCarCount"]?.ToString(), out temp);
                iResult += temp;
            }
            return Conversions.ToInteger(iResult);
        }
        else
            return 5;
    }

    public System.Data.DataRow GetPhoneTypeRow(string phonetype)
    {
        // Linear, case-insensitive scan of the phonetypes table that returns the first matching
        // row or null; phonetype must not be null because ToLower is called on it.
        var rws = dsIPManager.Tables["phonetypes"].Rows;
        foreach (System.Data.DataRow rw in rws)
        {
            if (rw["PhoneType"].ToString().ToLower() == phonetype.ToLower().ToString())
            {
                return rw;
            }
        }

        return null;
    }
    public override bool OnSave()
    {
        // Read-only users get false and nothing is written.
        if (ReadOnlyAccessControl.IsReadOnlyAccess())
        {
            return false;
        }
        // The tree extents are reset to zero before SaveNow(true) runs.
        treeMaxTop = 0;
        treeMaxLeft = 0;
        SaveNow(true);
        return true;
    }
    internal void RibbonButtons()
    {
        // Ribbon items are found by their caption text, so renaming a caption in the ribbon breaks
        // the matching binding here. btnConnect is used without a null check and starts toggled
        // on.
        btnConnect = (Telerik.WinControls.UI.RadToggleButtonElement)RadProgram.GetRadItem("Connect");
        btnConnect.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;

        btnDisconnect = (Telerik.WinControls.UI.RadToggleButtonElement)RadProgram.GetRadItem("Disconnect");

        btnMobile = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Mobile");
        if (btnMobile is not null)
            btnMobile.Enabled = false;
        btnExternalPhone = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("External Phone");

        btnOpeningHour = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Opening Hour");
        btnIvr = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("IVR");
        btnDate = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Date");
        btnFax = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Fax");
        btnVoiceMail = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Voicemail");
        btnMessage = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Message");

        btnMeetMe = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("MeetMe");
        btnIcr = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("ICR");
        btnDDI = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("DDI");
        btnQueue = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Queue");
        btnPageGroup = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Page Group");
        btnDisa = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Disa");
        btnSimulation = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Simulation");

        btnSendToCustomer = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Send to customer");
        btnCaptureScreenshot = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Capture Screenshot");
        btnKeysMail = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Keys Mail");
        rmiSaveSetup = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Save Setup");
        rmiGetSetup = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Get Config");
        rmiDownloadSoftPhone = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Download Soft Phone");
        rmiCreateDemoPBX = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Create Demo PBX");
        rmiSpeedDials = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Speed Dials");
        rmiConfigureFunctionKeys = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Configure Function Keys");
        rmiExportFunctionKeys = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Export Function Keys");
        rmiExportSetup = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Export Setup");
        rmiSettings = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Settings");
        rmiGetPhoneNumber = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Get Phone Number");
        rmiQueueCallBack = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Queue Call Back");
        rmiCallBack = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Call Back");
        rmiSayNumber = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Say Number");
        rmiAnnouncement = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Announcement");
        rmiReadNumber = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Read Number");
        rmiURLCall = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("URL Call");
        rmiDecision = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Decision");
        rmiSetVariable = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Set Variable");
        rmiSwitch = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Switch");
        rmiSwitchBox = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Switch Box");
        rmiCalendars = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Calendars");
        rmiMusicOnHold = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Music On Hold");
        rmiRingtone = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Ringtone");
        rmiOpenVPN = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Open VPN");
        rmiDisconnectVPN = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Disconnect VPN");
        rmiConnectToRouter = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("Connect to Router");
        // The Connect To Pbx toggle is disabled for read-only users.
        var ConnectToPbx = (Telerik.WinControls.UI.RadToggleButtonElement)RadProgram.GetRadItem("Connect To Pbx");
        if (ConnectToPbx is not null)
            ConnectToPbx.Enabled = !ReadOnlyAccessControl.IsReadOnlyAccess();
        btnLcr = (Telerik.WinControls.UI.RadButtonElement)RadProgram.GetRadItem("LCR");

        if (btnLcr is not null)
        {
            btnLcr.TextAlignment = ContentAlignment.MiddleLeft;
            btnLcr.TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        rCmbDDI = new Telerik.WinControls.UI.RadDropDownListElement();
        cmbCompanyLocation = new Telerik.WinControls.UI.RadDropDownListElement();

        // On the incoming panel, the "Show All DDI" item is removed and its parent stack panel is
        // kept in rParent to host the two dropdowns. Otherwise the DDI dropdown is collapsed.
        if (IsIncomingPanel)
        {
            rParent = (StackLayoutPanel)RadProgram.GetRadItem("Show All DDI").Parent;

            rParent.Children.Remove(RadProgram.GetRadItem("Show All DDI"));
        }
        else
        {
            rCmbDDI.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        }

        // The dropdowns are attached only when rParent holds a panel.
        if (rParent is not null)
        {
            CreateRibbonComboBox(rCmbDDI, rParent, Tr("DDI"));
            CreateRibbonComboBox(cmbCompanyLocation, rParent, Tr("Company Location"));
        }

        if (btnLcr is not null)
        {
            if (IsIncomingPanel)
            {
                btnLcr.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            }
            else
            {
                rmiConnectToPBX = new Telerik.WinControls.UI.RadToggleButtonElement() { IsChecked = false };
                btnLcr.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            }
        }

        if (rmiSwitchBox is not null)
        {
            rmiSwitchBox.Visibility = Telerik.WinControls.ElementVisibility.Visible;
        }

        // rmiConnectToPBX ends up as a new toggle checked true, not a ribbon item. Its IsChecked
        // value becomes the ConnectToPBX key that SaveSetup_Click filters and writes.
        rmiConnectToPBX = new Telerik.WinControls.UI.RadToggleButtonElement() { IsChecked = true };
    }

    private void CreateRibbonComboBox(Telerik.WinControls.UI.RadDropDownListElement RibbonCombo, StackLayoutPanel ComboParent, string LabelText)
    {
        // The label is added before the dropdown so it sits ahead of it in the stack panel.
        var lblSites = new Telerik.WinControls.UI.RadLabelElement { Text = LabelText };
        {
            ComboParent.Children.Add(lblSites);
            RibbonCombo.AutoSize = false; // tobe really sure non autosize will be applied
            RibbonCombo.Size = new Size(140, 20); // It will fix size because it is Stack Layout Panel sizes the width automatically.
                                                  // Due to we don't know dropdown image width for all themes,we need to set it manually.
            ComboParent.Children.Add(RibbonCombo);
        }
    }

    internal void SaveSetup_Click(object sender, EventArgs e)
    {
        var ds = Createds();
        // The panel key is 0 for the incoming panel and 1 otherwise; it is stored with each row
        // and used to match old rows.
        int CmbIndex = IsIncomingPanel ? 0 : 1;
        {
            // When the file exists, rows with the same company, DDI (or null DDI), panel and
            // connect flag are deleted, so each key holds only the latest layout. Without a file,
            // only the current rows are written.
            if (File.Exists(Conversions.ToString(SetUpFilename)))
            {
                // deleting ddi row if exist
                ds.ReadXml(SetUpFilename);
                if (!IsIncomingPanel)
                {
                    CmbIndex = 1;
                }
                else
                {
                    CmbIndex = 0;
                }

                DataRow[] rows;
                if (rCmbDDI.SelectedItem == null)
                {
                    // Example filter for company 7, no DDI selected, outgoing panel and a checked
                    // toggle: "Company = '7' AND DDI IS NULL AND Panel = 1 AND ConnectToPBX =
                    // 'True'".
                    rows = ds.Tables[0].Select("Company = '" + ActiveCompany.ToString() + "' AND DDI IS NULL AND Panel = " + CmbIndex.ToString() + " AND ConnectToPBX = '" + rmiConnectToPBX.IsChecked.ToString() + "'");
                }
                else
                {
                    // Single quotes in the DDI text are doubled so the value stays one string
                    // literal in the DataTable filter expression.
                    rows = ds.Tables[0].Select("Company = '" + ActiveCompany.ToString() + "' AND DDI = '" + rCmbDDI.SelectedItem.Text?.Replace("'", "''") + "' AND Panel = " + CmbIndex.ToString() + " AND ConnectToPBX = '" + rmiConnectToPBX.IsChecked.ToString() + "'");
                }

                foreach (var row in rows)
                    row.Delete();
                // AcceptChanges drops the deleted rows before the new ones are added and written.
                ds.AcceptChanges();
            }

            // Each control on activePanel adds one row with its extension and position. The loop
            // casts every control to UctlNAS, so any other control type throws.
            foreach (DLLUctlNew.UctlNAS item in activePanel.Controls)
            {
                var newRow = ds.Tables[0].NewRow();
                newRow["Company"] = ActiveCompany;
                newRow["DDI"] = rCmbDDI.SelectedItem?.Text;
                newRow["Panel"] = CmbIndex;
                newRow["ConnectToPBX"] = rmiConnectToPBX.IsChecked;
                newRow["Extension"] = item.Extension;
                newRow["Left"] = item.Left;
                newRow["Top"] = item.Top;
                ds.Tables[0].Rows.Add(newRow);
            }

            // The whole dataset is written back, so rows for other companies and keys are kept.
            ds.WriteXml(SetUpFilename);
        }
    }

    internal void CreateDemoPBX_Click(object sender, EventArgs e)
    {
        // The three radio texts are translated before the dialog opens; Cancel leaves the panel
        // unchanged.
        var frm = new frmDemoPBX();
        frm.RadioButton1.Text = Tr("_DemoPBX1");
        frm.RadioButton2.Text = Tr("_DemoPBX2");
        frm.RadioButton3.Text = Tr("_DemoPBX3");
        frm.Icon = Icon;
        if (frm.ShowDialog() == DialogResult.OK)
        {
            // The panel is marked changed before the chosen demo layout is built, and at most one
            // of the three builders runs.
            panelHasChanges = true;
            if (frm.RadioButton1.IsChecked == true)
            {
                CreateDemoPBX1();
            }
            else if (frm.RadioButton2.IsChecked == true)
            {
                CreateDemoPBX2();
            }
            else if (frm.RadioButton3.IsChecked == true)
            {
                CreateDemoPBX3();
            }
        }
    }

    public override void OnCompanyChanged()
    {
        // The board stays as it is for the company already shown, and so do its filters.
        if (ActiveCompany != jalvoTra.Helper.company.Id)
        {
            // Resetting both indices to -1 clears the DDI and location choices before
            // CompanyChange runs for a different company.
            cmbDDIIndex = -1;
            cmbCompanyLocationIndex = -1;
        }
        CompanyChange(ActionType.CompanyChange);
    }
    public override void OnRefresh(jalvoTra.ipoRefreshReason reason)
    {
        // A refresh for the same company keeps the dropdown indices and runs the lighter Refresh
        // action; a changed company resets them and does a full company change.
        if (ActiveCompany != jalvoTra.Helper.company.Id)
        {
            cmbDDIIndex = -1;
            cmbCompanyLocationIndex = -1;
            CompanyChange(ActionType.CompanyChange);
        }
        else
        {
            {
                CompanyChange(ActionType.Refresh);
            }
        }
    }
    public override bool OnRefreshBySearchBox(string searchtext)
    {
        // A null result means no component matched the search text; the method returns true in
        // both cases.
        var Res = findExtension(searchtext, true, true, true);
        if (Res is null)
        {
            Telerik.WinControls.RadMessageBox.Show("Not found", "Error", MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
        }
        else
        {
            // SIP extensions and mobile numbers are updated with status UNKNOWN before being
            // shown.
            if (Res.Type == "SIPExtensions" | Res.Type == "MobileNumbers")
            {
                UpdateComponent(Res, searchtext, VirtualPBXNew.Enums.MemberStatus.UNKNOWN);
            }

            // The found component is placed near the top right of the visible area. Example: panel
            // width 1000 and horizontal scroll 200 give X 1050, which is 150 pixels left of the
            // visible right edge; Y sits 10 pixels below the vertical scroll offset.
            Res.Location.X = activePanel.Width + HScrl.Value - 150;
            Res.Location.Y = VscrlVal + 10;
            activePanel.Invalidate();
            // Restarting tmr resumes hover tracking, which MouseLeave may have stopped.
            tmr.Start();
        }

        return true;
    }
}
