using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AsteriskService.Services.DTO;
using AsteriskService.Services.DTO.Events;
using DLLUctlNew;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    /// <summary>
    /// The designer's handlers that the other pieces of the form attach: the event stream's events,
    /// the connection state, the block editor opened by a double click, the menu and ribbon commands
    /// and the helpers they share.
    /// </summary>
    public abstract partial class VpbxStart
    {
        #region Thread marshalling

        /// <summary>Runs <paramref name="action"/> on the form's thread and waits for it.</summary>
        internal void ThreadSafeInvoker(Action action)
        {
            if (action == null || IsDisposed)
                return;
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        #endregion

        #region Form and connection

        private void VpbxStart_Load(object sender, EventArgs e)
        {
            // The designer part does not place the board: it fills the form and is the active
            // panel, on which the blocks are placed and their links drawn.
            PanelRad.Dock = DockStyle.Fill;
            Controls.Add(PanelRad);
            activePanel = PanelRad;
            CreateLightComunicatorRestClients();
        }

        private void connection_OnConnected()
        {
            ThreadSafeInvoker(ConnectionOpened);
        }

        private void connection_OnDisconnected()
        {
            ThreadSafeInvoker(ConnectionLost);
        }

        #endregion

        #region Event stream

        /// <summary>Value of a raw event attribute, or null when the event does not carry it.</summary>
        private static string EventValue(AsteriskEvent e, string name)
        {
            return e?.Attributes != null && e.Attributes.TryGetValue(name, out var value) ? value : null;
        }

        internal void OnDNDOnEvent(DNDOnEvent e)
        {
            ThreadSafeInvoker(() => HandleDNDChange(new DndEventArgs { Extension = EventValue(e, "Extension"), Reason = EventValue(e, "Reason"), isOn = true }));
        }

        internal void OnDNDOffEvent(DNDOffEvent e)
        {
            ThreadSafeInvoker(() => HandleDNDChange(new DndEventArgs { Extension = EventValue(e, "Extension"), Reason = EventValue(e, "Reason"), isOn = false }));
        }

        internal void OnCfwdOnEvent(CfwdOnEvent e)
        {
            ThreadSafeInvoker(() => HandleCFWDChange(new CfwdEventArgs { Extension = EventValue(e, "Extension"), Number = EventValue(e, "Number"), isOn = true }, isStarting));
        }

        internal void OnCfwdOffEvent(CfwdOffEvent e)
        {
            ThreadSafeInvoker(() => HandleCFWDChange(new CfwdEventArgs { Extension = EventValue(e, "Extension"), Number = EventValue(e, "Number"), isOn = false }, isStarting));
        }

        internal void OnDualOnEvent(DualOnEvent e)
        {
            ThreadSafeInvoker(() => HandleDUALChange(new DualEventArgs { Extension = EventValue(e, "Extension"), Number = EventValue(e, "Number"), isOn = true }));
        }

        internal void OnDualOffEvent(DualOffEvent e)
        {
            ThreadSafeInvoker(() => HandleDUALChange(new DualEventArgs { Extension = EventValue(e, "Extension"), Number = EventValue(e, "Number"), isOn = false }));
        }

        internal void OnPauseOnEvent(PauseOnEvent e)
        {
            ThreadSafeInvoker(() => HandlePauseChange(new PauseEventArgs { Extension = EventValue(e, "Extension"), isOn = true }));
        }

        internal void OnPauseOffEvent(PauseOffEvent e)
        {
            ThreadSafeInvoker(() => HandlePauseChange(new PauseEventArgs { Extension = EventValue(e, "Extension"), isOn = false }));
        }

        internal void OnQueueMemberAddedEvent(QueueMemberAddedEvent e)
        {
            ThreadSafeInvoker(() => QueueMemberAdded(new QueueMemberArgs
            {
                Queue = e.Queue,
                Extension = e.Member,
                Penalty = e.Penalty.ToString(CultureInfo.InvariantCulture),
                Paused = EventValue(e, "Paused") == "1"
            }));
        }

        internal void OnQueueMemberRemovedEvent(QueueMemberRemovedEvent e)
        {
            ThreadSafeInvoker(() => QueueMemberRemoved(new QueueMemberArgs
            {
                Queue = EventValue(e, "Queue"),
                Extension = EventValue(e, "Member") ?? EventValue(e, "Extension")
            }));
        }

        internal void OnPeerStateEvent(PeerStateEvent e)
        {
            ThreadSafeInvoker(() => HandleReachable(new ReachableEventArgs
            {
                Extension = e.Extension,
                State = e.State.ToString(),
                isOn = e.State == PeerState.Registered || e.State == PeerState.REACHABLE
            }));
        }

        /// <summary>
        /// The stream has sent its whole current state: InitializeBulkState has queued it on the
        /// form's thread, and once that has run the board is out of its starting phase.
        /// </summary>
        internal void OnCompleteStateEndEvent(CompleteStateEndEvent e)
        {
            ThreadSafeInvoker(() => isStarting = false);
        }

        internal void OnClearStateEvent(ClearStateEvent e)
        {
            // The stream starts its current state again: the replayed state is applied once it is
            // complete, so the next bulk state may redo the reachable mobiles.
            reachableMobileExecuted = false;
        }

        internal void OnSwitchEvent(SwitchEvent e)
        {
            ThreadSafeInvoker(() => HandleSwitch(new SwitchEventArgs { Extension = EventValue(e, "Extension"), Leg = EventValue(e, "Leg") }));
        }

        internal void OnSwitchBoxEvent(SwitchBoxEvent e)
        {
            ThreadSafeInvoker(() => HandleSwitchBox(new SwitchBoxEventArgs { Extension = EventValue(e, "Extension"), State = EventValue(e, "State") ?? EventValue(e, "Leg") }));
        }

        /// <summary>Reads the company's mobile numbers, which count as reachable members.</summary>
        internal void GetMobiles()
        {
            AllMobiles = new List<string>();
            if (dsIPManager == null || !dsIPManager.Tables.Contains("MobileNumbers"))
                return;
            foreach (DataRow row in dsIPManager.Tables["MobileNumbers"].Rows)
            {
                if (row.RowState == DataRowState.Deleted || row["Mobile"] == DBNull.Value)
                    continue;
                var mobile = Convert.ToString(row["Mobile"]);
                if (!string.IsNullOrEmpty(mobile) && !AllMobiles.Contains(mobile))
                    AllMobiles.Add(mobile);
            }
        }

        #endregion

        #region Blocks

        /// <summary>
        /// Opens the editor of a block: the block types with an editor of their own get it, every
        /// other block gets the parameter dialog built from its Parameters table.
        /// </summary>
        internal void Event_UctlDoubleClickPbx(object sender, MouseEventArgs e)
        {
            if (!(sender is PBXComponentNAS uctl))
                return;

            switch (uctl.Type)
            {
                case "Dates":
                    EditDateCtl(uctl);
                    return;
                case "Decisions":
                    EditDecisions(uctl);
                    return;
                case "ICR":
                    EditICR(uctl);
                    return;
                case "SetVariables":
                    EditSetVariables(uctl);
                    return;
                case "SwitchBox":
                    EditSwitchBox(uctl);
                    return;
                case "OpeningHours":
                    EditOpeningHours(uctl);
                    return;
            }

            var ds = uctl.PropertyDataset;
            if (ds == null || !ds.Tables.Contains("Parameters") || ds.Tables["Parameters"].Rows.Count == 0)
                return;

            using (var frm = new frmParams())
            {
                frm.Text = Tr(uctl.Type) + " " + uctl.Extension;
                frm.Icon = Icon;
                frm.Company = ActiveCompany.ToString();
                frm.TableName = uctl.Type;
                frm.UctlDS = ds;
                frm.MainDS = dsIPManager;
                frm.IsExternalPhone = uctl.Type == "External";
                frm.btnOK.Text = Tr("OK");
                frm.btnCancel.Text = Tr("Cancel");

                var editors = new List<(DataRow Row, Control Editor)>();
                foreach (DataRow row in ds.Tables["Parameters"].Rows)
                {
                    var editor = CreateParameterEditor(row);
                    var panel = new Panel { Width = 330, Height = 26, Margin = new Padding(0) };
                    panel.Controls.Add(new RadLabel { Text = Tr(Convert.ToString(row["Name"])), Location = new Point(3, 5), AutoSize = true });
                    editor.Location = new Point(140, 2);
                    editor.Width = 180;
                    panel.Controls.Add(editor);
                    frm.FlowLayoutPanel1.Controls.Add(panel);
                    editors.Add((row, editor));
                }

                if (frm.ShowDialog(this) != DialogResult.OK)
                    return;

                foreach (var (row, editor) in editors)
                    row["Value"] = ParameterEditorValue(editor);

                uctl.HasChanges = true;
                panelHasChanges = true;
                activePanel.Invalidate();
            }
        }

        /// <summary>
        /// The input for one parameter, named after it so that frmParams can check it against the
        /// column of the same name: "chk" a check box, "num"/"int" a number between Min and Max,
        /// "cmb" a list of the ";" or "," separated Items, anything else a text box.
        /// </summary>
        private Control CreateParameterEditor(DataRow row)
        {
            string name = Convert.ToString(row["Name"]);
            string type = Convert.ToString(row["Type"]);
            object value = row["Value"];
            switch (type)
            {
                case "chk":
                    return new RadCheckBox { Name = name, Text = "", Checked = value != DBNull.Value && Conversions.ToBoolean(value) };
                case "num":
                case "int":
                    {
                        var numeric = new NumericUpDown { Name = name, Maximum = int.MaxValue, Minimum = int.MinValue };
                        if (decimal.TryParse(Convert.ToString(row["Min"]), NumberStyles.Number, CultureInfo.InvariantCulture, out var min))
                            numeric.Minimum = min;
                        if (decimal.TryParse(Convert.ToString(row["Max"]), NumberStyles.Number, CultureInfo.InvariantCulture, out var max))
                            numeric.Maximum = max;
                        if (decimal.TryParse(Convert.ToString(value), NumberStyles.Number, CultureInfo.InvariantCulture, out var current))
                            numeric.Value = Math.Min(numeric.Maximum, Math.Max(numeric.Minimum, current));
                        return numeric;
                    }
                case "cmb":
                    {
                        var combo = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList };
                        string items = Convert.ToString(row["Items"]);
                        char separator = items.Contains(";") ? ';' : ',';
                        foreach (var item in items.Split(separator))
                            combo.Items.Add(item);
                        combo.SelectedItem = Convert.ToString(value);
                        return combo;
                    }
                default:
                    return new RadTextBox { Name = name, Text = value == DBNull.Value ? "" : Convert.ToString(value) };
            }
        }

        private static object ParameterEditorValue(Control editor)
        {
            switch (editor)
            {
                case RadCheckBox check:
                    return check.Checked;
                case NumericUpDown numeric:
                    return Convert.ToInt32(numeric.Value);
                case ComboBox combo:
                    return combo.SelectedItem == null ? (object)DBNull.Value : Convert.ToString(combo.SelectedItem);
                default:
                    return editor.Text;
            }
        }

        /// <summary>A press on a block's button makes it the start of a new connection.</summary>
        internal void Event_btnMouseDown(object sender, MouseEventArgs e)
        {
            ActiveBtn = sender as PBXButtonNAS;
        }

        /// <summary>
        /// Turns dual calling of an extension on (asking for the second number) or off.
        /// </summary>
        internal void Event_dual(object sender, EventArgs e)
        {
            var oSender = (MenuItem)sender;
            var Uctl = (PBXComponentNAS)oSender.Tag;
            string dualNumber = Uctl.Extension;
            if (Uctl.Type == "MobileNumbers")
            {
                var foundVm = dsIPManager.Tables["MobileNumbers"].Select("Extension = '" + Uctl.Extension.Replace("'", "''") + "'");
                if (foundVm.Count() == 1)
                    dualNumber = foundVm[0]["Mobile"].ToString();
            }

            if (asteriskClient is null)
                return;

            if (oSender.Checked)
            {
                Task.Run(async () => await asteriskClient.RemoveDualCall(ActiveCompany, dualNumber));
                return;
            }

            using (var frm = new frmPhoneNumber())
            {
                frm.Text = Tr("DUAL");
                frm.lblPhoneNumber.Text = Tr("Phone Number");
                frm.btnCancel.Text = Tr("Cancel");
                frm.btnOK.Text = Tr("OK");
                frm.Icon = Icon;
                if (frm.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(frm.txtPhoneNumber.Text))
                    return;
                var response = Task.Run(async () => await asteriskClient.SetDualCall(ActiveCompany, dualNumber, frm.txtPhoneNumber.Text)).Result;
                if (!response.Success)
                    RadMessageBox.Show(response.Fault.Error, Tr("Error"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }

        /// <summary>
        /// Finds the extension whose call forward points at <paramref name="number"/>. Returns a row
        /// whose Count is the length of the call-forward text after its "CFWD: " label, or null when
        /// no extension forwards there.
        /// </summary>
        internal DataRow callForwardExpired(string number, int company)
        {
            if (string.IsNullOrEmpty(number) || company != ActiveCompany)
                return null;
            foreach (PBXComponentNAS comp in CreatedPbxControls)
            {
                var item = comp.CntxMenu?.MenuItems["CFWD"];
                if (item == null || !item.Checked)
                    continue;
                string target = item.Text.Contains(": ") ? item.Text.Substring(item.Text.IndexOf(": ", StringComparison.Ordinal) + 2) : "";
                if (target != number)
                    continue;
                var table = new DataTable();
                table.Columns.Add("Extension", typeof(string));
                table.Columns.Add("Count", typeof(int));
                return table.Rows.Add(comp.Extension, (Tr("CFWD") + ": " + target).Length - 2);
            }
            return null;
        }

        internal string GetQueueStrategyDescFromName(string strategyName)
        {
            if (queueStrategiesWithDesc != null && strategyName != null && queueStrategiesWithDesc.TryGetValue(strategyName, out var desc))
                return desc;
            return strategyName;
        }

        #endregion

        #region Sound files

        internal byte[] GetFileAsByteArray(string filePath)
        {
            return System.IO.File.ReadAllBytes(filePath);
        }

        /// <summary>
        /// Keeps the sound in the Soundfiles table for the block it was dropped on and shows it
        /// there as a sound file button; the file is saved with the rest of the PBX.
        /// </summary>
        internal void SaveFileToDataset(string url, byte[] soundBytes, PBXComponentNAS target)
        {
            if (target == null || soundBytes == null)
                return;
            var table = dsIPManager.Tables["Soundfiles"];
            var row = table.NewRow();
            if (table.Columns.Contains("Company"))
                row["Company"] = ActiveCompany;
            row["Extension"] = target.Extension;
            if (table.Columns.Contains("Language"))
                row["Language"] = "";
            if (table.Columns.Contains("FileName"))
                row["FileName"] = System.IO.Path.ChangeExtension(System.IO.Path.GetFileName(url), ".mp3");
            var dataColumn = table.Columns.Cast<DataColumn>().FirstOrDefault(c => c.DataType == typeof(byte[]));
            if (dataColumn != null)
                row[dataColumn] = soundBytes;
            table.Rows.Add(row);

            foreach (var btn in target.Buttons.Where(b => b.Name == "SoundFile").ToList())
                target.Buttons.Remove(btn);
            SoundfilesControl(target);
            SetComponentHeight(target);
            target.HasChanges = true;
            panelHasChanges = true;
            activePanel.Invalidate();
        }

        #endregion
    }
}
